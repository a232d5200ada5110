/*
 * Defines a tree of typed 64-bit identifiers on top of DataObjectUID: ObservationUID with 17
 * direct subclasses, two of which (RangeObsUID and LatLongObsUID) have subclasses of their own,
 * plus the separate AssociationUID. Each class only forwards its constructors to the base, hides
 * the static CategoryName and Name with its own string, prints itself with a fixed type prefix and
 * the inherited Base64 value, and hashes on its type name. The static GetDerivedTypes methods
 * chain downward: each parent puts itself first and then appends its children's lists, so
 * ObservationUID.GetDerivedTypes yields the whole observation tree in parent-before-child order.
 * These statics are hidden with new rather than overridden, so which version runs depends on the
 * type named at the call site.
 */
using System;
using System.Collections.Generic;

namespace Ixmebex.UID
{
    /// <summary>
    /// A 64-bit unique identifier for an observation 
    /// </summary>
    [Serializable]
    public class ObservationUID : DataObjectUID
    {
        /// <summary>
        /// The three constructors add no state of their own; an empty value, a raw Int64 or an
        /// existing UIDType are all handed straight to DataObjectUID, and every subclass below
        /// chains through here the same way.
        /// </summary>
        public ObservationUID() { }
        public ObservationUID(Int64 nValue) : base(nValue) { }
        public ObservationUID(UIDType tUID) : base(tUID) { }
        /// <summary>
        /// Hidden with new, not overridden, so the string is picked at compile time from the type
        /// written in the call; ObservationUID.CategoryName gives "Observation" even when the
        /// object in hand is a RangeObsUID.
        /// </summary>
        public static new string CategoryName { get { return "Observation"; } }
        /// <summary>
        /// Name just forwards to CategoryName, so the two can never disagree; changing CategoryName
        /// changes Name too.
        /// </summary>
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            // The prefix is a literal, not built from CategoryName, so renaming one does not
            // rename the other; only the value part comes from the inherited ValueAsBase64String.
            return string.Format("ObservationUID: {0}", ValueAsBase64String());
        }

        /// <summary>
        /// Hashes the runtime type's full name and ignores the numeric value, so two
        /// ObservationUIDs with different values share a code while a RangeObsUID with the same
        /// value gets a different one.
        /// </summary>
        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Builds the observation tree in pre-order: this type first, then each direct subclass's
        /// own list, so a subclass's children land right after it. The result holds 21 types,
        /// starting ObservationUID, RangeObsUID, LBLRangeObsUID, USBLRangeObsUID, USBLVectorObsUID.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() 
        { 
            // A fresh list is built on every call, so a caller that adds to or sorts the result
            // changes nothing seen by later callers.
            List<Type> types = new List<Type>();
            types.Add(typeof(ObservationUID));
            // RangeObsUID brings three entries (itself, LBLRangeObsUID, USBLRangeObsUID), which is
            // why they sit before USBLVectorObsUID.
            types.AddRange(RangeObsUID.GetDerivedTypes());
            types.AddRange(USBLVectorObsUID.GetDerivedTypes());
            types.AddRange(AccelerationObsUID.GetDerivedTypes());
            types.AddRange(DisplacementObsUID.GetDerivedTypes());
            types.AddRange(DepthObsUID.GetDerivedTypes());
            types.AddRange(HeadingObsUID.GetDerivedTypes());
            types.AddRange(PitchRollObsUID.GetDerivedTypes());
            types.AddRange(PitchRollHeadingObsUID.GetDerivedTypes());
            // LatLongObsUID adds GPSLatLongObsUID, so it appears right after it.
            types.AddRange(LatLongObsUID.GetDerivedTypes());
            // From here on each subclass is a leaf and contributes exactly one entry.
            types.AddRange(GridPositionObsUID.GetDerivedTypes());
            types.AddRange(VelocityObsUID.GetDerivedTypes());
            types.AddRange(PressureObsUID.GetDerivedTypes());
            types.AddRange(SalinityObsUID.GetDerivedTypes());
            types.AddRange(SpeedObsUID.GetDerivedTypes());
            types.AddRange(TemperatureObsUID.GetDerivedTypes());
            types.AddRange(SoundSpeedObsUID.GetDerivedTypes());
            // A new direct subclass of ObservationUID appears in this list only if it gets its own
            // AddRange line here; nothing finds subclasses automatically.
            types.AddRange(NoiseObsUID.GetDerivedTypes());

            // AssociationUID is absent because it derives from DataObjectUID, not ObservationUID.
            return types;
        }
    }

    /// <summary>
    /// A 64-bit unique identifier for an association 
    /// </summary>
    [Serializable]
    public class AssociationUID : DataObjectUID
    {
        /// <summary>
        /// Sibling of ObservationUID rather than a child, with the same constructor, name, print
        /// and hash pattern.
        /// </summary>
        public AssociationUID() { }
        public AssociationUID(Int64 nValue) : base(nValue) { }
        public AssociationUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "Association"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("AssociationUID: {0}", ValueAsBase64String());
        }

        /// <summary>
        /// Because the hash depends only on the type name, every AssociationUID shares one code,
        /// distinct from the ObservationUID code even for equal values.
        /// </summary>
        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Lists only itself; no class in this file derives from AssociationUID.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(AssociationUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a range obs 
    /// </summary>
    [Serializable]
    public class RangeObsUID : ObservationUID
    {
        /// <summary>
        /// Both a child of ObservationUID and the parent of the two range kinds below, so it
        /// appears in the tree and also builds a subtree of its own.
        /// </summary>
        public RangeObsUID() { }
        public RangeObsUID(Int64 nValue) : base(nValue) { }
        public RangeObsUID(UIDType tUID) : base(tUID) { }
        /// <summary>
        /// Hides ObservationUID.CategoryName; RangeObsUID.CategoryName gives "RangeObs", but the
        /// same object reached through an ObservationUID-typed call site still reports
        /// "Observation".
        /// </summary>
        public static new string CategoryName { get { return "RangeObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("RangeObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Returns three types in the order RangeObsUID, LBLRangeObsUID, USBLRangeObsUID;
        /// ObservationUID splices this whole list in after itself.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() 
        { 
            List<Type> types = new List<Type>();

            // The parent is added before its children, keeping the pre-order that ObservationUID
            // relies on.
            types.Add(typeof(RangeObsUID));
            types.AddRange(LBLRangeObsUID.GetDerivedTypes());
            types.AddRange(USBLRangeObsUID.GetDerivedTypes());

            return types;
        }
    }

    /// <summary>
    /// A 64-bit unique identifier for a USBL obs 
    /// </summary>
    [Serializable]
    public class USBLVectorObsUID : ObservationUID
    {
        /// <summary>
        /// Lives in its own branch under ObservationUID, separate from USBLRangeObsUID, which sits
        /// under RangeObsUID; a type check for one does not match the other.
        /// </summary>
        public USBLVectorObsUID() { }
        public USBLVectorObsUID(Int64 nValue) : base(nValue) { }
        public USBLVectorObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "USBLVectorObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("USBLVectorObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// A leaf: the single-element list is the entire contribution to ObservationUID's list.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(USBLVectorObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a LBLRange obs 
    /// </summary>
    [Serializable]
    public class LBLRangeObsUID : RangeObsUID
    {
        /// <summary>
        /// Construction chains through RangeObsUID and ObservationUID before reaching
        /// DataObjectUID, none of which add state.
        /// </summary>
        public LBLRangeObsUID() { }
        public LBLRangeObsUID(Int64 nValue) : base(nValue) { }
        public LBLRangeObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "LBLRangeObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("LBLRangeObsUID: {0}", ValueAsBase64String());
        }

        /// <summary>
        /// Overridden here as well, so an LBLRangeObsUID hashes on its own type name rather than
        /// RangeObsUID's.
        /// </summary>
        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Reached only through RangeObsUID.GetDerivedTypes, which ObservationUID in turn calls.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(LBLRangeObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a USBLRange obs 
    /// </summary>
    [Serializable]
    public class USBLRangeObsUID : RangeObsUID
    {
        /// <summary>
        /// The second child of RangeObsUID, added after LBLRangeObsUID in its parent's list.
        /// </summary>
        public USBLRangeObsUID() { }
        public USBLRangeObsUID(Int64 nValue) : base(nValue) { }
        public USBLRangeObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "USBLRangeObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("USBLRangeObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Leaf list of one; it is the last entry of the RangeObsUID subtree.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(USBLRangeObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for an acceleration obs 
    /// </summary>
    [Serializable]
    public class AccelerationObsUID : ObservationUID
    {
        /// <summary>
        /// A leaf under ObservationUID; like the remaining observation kinds, it only fixes its own
        /// names, print prefix and hash.
        /// </summary>
        public AccelerationObsUID() { }
        public AccelerationObsUID(Int64 nValue) : base(nValue) { }
        public AccelerationObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "AccelerationObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("AccelerationObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Contributes the sixth entry of ObservationUID's list.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(AccelerationObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a displacement obs 
    /// </summary>
    [Serializable]
    public class DisplacementObsUID : ObservationUID
    {
        /// <summary>
        /// Same leaf pattern; the prefix in ToString and the string in CategoryName must be kept in
        /// step by hand.
        /// </summary>
        public DisplacementObsUID() { }
        public DisplacementObsUID(Int64 nValue) : base(nValue) { }
        public DisplacementObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "DisplacementObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("DisplacementObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Contributes the seventh entry of ObservationUID's list.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(DisplacementObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a depth obs 
    /// </summary>
    [Serializable]
    public class DepthObsUID : ObservationUID
    {
        public DepthObsUID() { }
        public DepthObsUID(Int64 nValue) : base(nValue) { }
        public DepthObsUID(UIDType tUID) : base(tUID) { }
        /// <summary>
        /// Hidden static; call it as DepthObsUID.CategoryName to get "DepthObs".
        /// </summary>
        public static new string CategoryName { get { return "DepthObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("DepthObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Leaf list of one, placed after DisplacementObsUID in the combined list.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(DepthObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a heading obs 
    /// </summary>
    [Serializable]
    public class HeadingObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID; not related by inheritance to PitchRollHeadingObsUID.
        /// </summary>
        public HeadingObsUID() { }
        public HeadingObsUID(Int64 nValue) : base(nValue) { }
        public HeadingObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "HeadingObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("HeadingObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(HeadingObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a pitchroll obs 
    /// </summary>
    [Serializable]
    public class PitchRollObsUID : ObservationUID
    {
        /// <summary>
        /// Separate from PitchRollHeadingObsUID; each has its own branch and its own list entry.
        /// </summary>
        public PitchRollObsUID() { }
        public PitchRollObsUID(Int64 nValue) : base(nValue) { }
        public PitchRollObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "PitchRollObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("PitchRollObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(PitchRollObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a pitchrollheading obs 
    /// </summary>
    [Serializable]
    public class PitchRollHeadingObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID, not derived from PitchRollObsUID or HeadingObsUID despite the
        /// name.
        /// </summary>
        public PitchRollHeadingObsUID() { }
        public PitchRollHeadingObsUID(Int64 nValue) : base(nValue) { }
        public PitchRollHeadingObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "PitchRollHeadingObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("PitchRollHeadingObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Contributes the eleventh entry of ObservationUID's list.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(PitchRollHeadingObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a LatLong obs 
    /// </summary>
    [Serializable]
    public class LatLongObsUID : ObservationUID
    {
        /// <summary>
        /// The second class here with a child, GPSLatLongObsUID, so its GetDerivedTypes builds a
        /// list rather than returning a single entry.
        /// </summary>
        public LatLongObsUID() { }
        public LatLongObsUID(Int64 nValue) : base(nValue) { }
        public LatLongObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "LatLongObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("LatLongObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Returns two types, LatLongObsUID then GPSLatLongObsUID.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes()
        {
            List<Type> types = new List<Type>();

            types.Add(typeof(LatLongObsUID));
            // Omitting this line would drop GPSLatLongObsUID from ObservationUID's combined list
            // as well.
            types.AddRange(GPSLatLongObsUID.GetDerivedTypes());

            return types;
        }
    }


    /// <summary>
    /// A 64-bit unique identifier for a GPS LatLong obs 
    /// </summary>
    [Serializable]
    public class GPSLatLongObsUID : LatLongObsUID
    {
        /// <summary>
        /// Construction chains through LatLongObsUID and ObservationUID to DataObjectUID.
        /// </summary>
        public GPSLatLongObsUID() { }
        public GPSLatLongObsUID(Int64 nValue) : base(nValue) { }
        public GPSLatLongObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "GPSLatLongObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("GPSLatLongObsUID: {0}", ValueAsBase64String());
        }

        /// <summary>
        /// Hashes on its own type name, so it differs from LatLongObsUID's code even for the same
        /// value.
        /// </summary>
        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Reaches the combined observation list through LatLongObsUID, which adds it.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(GPSLatLongObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a GridPosition obs 
    /// </summary>
    [Serializable]
    public class GridPositionObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID, separate from the LatLong branch.
        /// </summary>
        public GridPositionObsUID() { }
        public GridPositionObsUID(Int64 nValue) : base(nValue) { }
        public GridPositionObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "GridPositionObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("GridPositionObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Comes right after the two LatLong entries in the combined list.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(GridPositionObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a velocity obs 
    /// </summary>
    [Serializable]
    public class VelocityObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID; not connected to SpeedObsUID by inheritance.
        /// </summary>
        public VelocityObsUID() { }
        public VelocityObsUID(Int64 nValue) : base(nValue) { }
        public VelocityObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "VelocityObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("VelocityObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Contributes the fifteenth entry of ObservationUID's list.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(VelocityObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a pressure obs 
    /// </summary>
    [Serializable]
    public class PressureObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID, independent of DepthObsUID.
        /// </summary>
        public PressureObsUID() { }
        public PressureObsUID(Int64 nValue) : base(nValue) { }
        public PressureObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "PressureObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("PressureObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Leaf list of one.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(PressureObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a salinity obs 
    /// </summary>
    [Serializable]
    public class SalinityObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID following the common pattern.
        /// </summary>
        public SalinityObsUID() { }
        public SalinityObsUID(Int64 nValue) : base(nValue) { }
        public SalinityObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "SalinityObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("SalinityObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Leaf list of one.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(SalinityObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a speed obs 
    /// </summary>
    [Serializable]
    public class SpeedObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID, separate from VelocityObsUID and SoundSpeedObsUID.
        /// </summary>
        public SpeedObsUID() { }
        public SpeedObsUID(Int64 nValue) : base(nValue) { }
        public SpeedObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "SpeedObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("SpeedObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Leaf list of one.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(SpeedObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a temperature obs 
    /// </summary>
    [Serializable]
    public class TemperatureObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID following the common pattern.
        /// </summary>
        public TemperatureObsUID() { }
        public TemperatureObsUID(Int64 nValue) : base(nValue) { }
        public TemperatureObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "TemperatureObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("TemperatureObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Leaf list of one.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(TemperatureObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a soundSpeed obs 
    /// </summary>
    [Serializable]
    public class SoundSpeedObsUID : ObservationUID
    {
        /// <summary>
        /// Leaf under ObservationUID, not derived from SpeedObsUID.
        /// </summary>
        public SoundSpeedObsUID() { }
        public SoundSpeedObsUID(Int64 nValue) : base(nValue) { }
        public SoundSpeedObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "SoundSpeedObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("SoundSpeedObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Leaf list of one.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(SoundSpeedObsUID) }; }
    }

    /// <summary>
    /// A 64-bit unique identifier for a noise obs 
    /// </summary>
    [Serializable]
    public class NoiseObsUID : ObservationUID
    {
        /// <summary>
        /// Last observation kind; its list entry ends ObservationUID's combined list.
        /// </summary>
        public NoiseObsUID() { }
        public NoiseObsUID(Int64 nValue) : base(nValue) { }
        public NoiseObsUID(UIDType tUID) : base(tUID) { }
        public static new string CategoryName { get { return "NoiseObs"; } }
        public static new string Name { get { return CategoryName; } }

        public override string ToString()
        {
            return string.Format("NoiseObsUID: {0}", ValueAsBase64String());
        }

        public override int GetStaticHashCode()
        { return this.GetType().ToString().GetHashCode(); }

        /// <summary>
        /// Leaf list of one; as the last AddRange in ObservationUID, this makes NoiseObsUID the
        /// twenty-first entry.
        /// </summary>
        public static new System.Collections.Generic.List<System.Type> GetDerivedTypes() { return new List<Type> { typeof(NoiseObsUID) }; }
    }

}
