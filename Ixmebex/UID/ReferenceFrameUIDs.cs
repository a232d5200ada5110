/*
 * Defines a tree of serializable identifier classes rooted at ReferenceFrameUID, which extends
 * PhysicalObjectUID, plus five separate identifier classes that extend DataObjectUID. Each class
 * forwards its constructors to its base and exposes static display strings. Each also prefixes the
 * inherited base64 value with its own label in ToString, and hashes by runtime type name in
 * GetStaticHashCode. The static GetDerivedTypes methods call one another down the tree: each
 * parent adds itself, then appends the lists of the children it names, so
 * ReferenceFrameUID.GetDerivedTypes returns the flattened set of types reachable that way. No
 * class here declares a field; the stored value lives in the base classes.
 */
using System;
using System.Collections.Generic;

namespace Ixmebex.UID
{
  /// <summary>
  /// Adds no fields; the identifier value and its base64 form come from PhysicalObjectUID and
  /// above. Because of [Serializable], runtime serializers record this type's full name with the
  /// data, so renaming or moving the class can stop stored instances from loading.
  /// </summary>
  [Serializable]
  public class ReferenceFrameUID : PhysicalObjectUID
  {
    /// <summary>
    /// The three constructors follow the same pattern in every class below. The parameterless one
    /// runs the base's parameterless constructor, and the long and UIDType forms pass their
    /// argument unchanged to the matching base constructor, so any range checks or conversions
    /// happen there, not here.
    /// </summary>
    public ReferenceFrameUID()
    {
    }

    public ReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public ReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// Static, so it is bound by the type name written at the call site, not by the runtime
    /// instance; subclasses that declare their own CategoryName hide this one rather than override
    /// it.
    /// </summary>
    public static string CategoryName
    {
      get
      {
        // A plain literal; as the property is static, it can be read without any instance and
        // gives the same text for every one.
        return "ReferenceFrame";
      }
    }

    /// <summary>
    /// Returns the same text as CategoryName; classes further down that declare Name but not
    /// CategoryName end up with the two giving different strings.
    /// </summary>
    public static string Name
    {
      get
      {
        return ReferenceFrameUID.CategoryName;
      }
    }

    /// <summary>
    /// Produces "ReferenceFrameUID: " followed by the base64 text of the value. Each subclass
    /// repeats this override with its own label, so the prefix normally shows the concrete class.
    /// </summary>
    public override string ToString()
    {
      return string.Format("ReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    /// <summary>
    /// The hash depends only on the runtime type, never on the stored value, so every
    /// ReferenceFrameUID shares one code while each subclass gets its own. GetType() is resolved on
    /// the instance, so a DeviceUID seen through a ReferenceFrameUID reference still hashes as
    /// "Ixmebex.UID.DeviceUID". The code comes from string.GetHashCode, so compare it only within
    /// one running process and do not persist it.
    /// </summary>
    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// Builds the list depth first, parent ahead of children. It holds this type, the vehicle
    /// subtree (six types), the device subtree (thirteen), then one entry each for way point,
    /// world, beacon group and array: 24 entries in all, with ArrayReferenceFrameUID at index 23. A
    /// new list is created on every call and nothing is cached, so callers may change the result
    /// freely.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (ReferenceFrameUID));
      // Only types named in these calls, directly or through a child's own GetDerivedTypes, reach
      // the result, so a new subclass appears only once its parent's method calls it. Each type is
      // called from exactly one parent, so no entry repeats. A call back up to an ancestor would
      // recurse without end.
      typeList.AddRange(VehicleReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(DeviceUID.GetDerivedTypes());
      typeList.AddRange(WayPointReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(WorldReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(BeaconGroupReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(ArrayReferenceFrameUID.GetDerivedTypes());
      return typeList;
    }
  }

  /// <summary>
  /// Root of the device branch. It hides ReferenceFrameUID's static CategoryName and Name with
  /// "Device", and that text is also what device subclasses without their own CategoryName resolve
  /// to when named through their type.
  /// </summary>
  [Serializable]
  public class DeviceUID : ReferenceFrameUID
  {
    public DeviceUID()
    {
    }

    public DeviceUID(long nValue)
      : base(nValue)
    {
    }

    public DeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// AcousticDeviceUID, PositionDeviceUID, TODDeviceUID and several others declare no
    /// CategoryName. An expression such as AcousticDeviceUID.CategoryName therefore binds to this
    /// property and yields "Device", while their Name gives their own label.
    /// </summary>
    public static string CategoryName
    {
      get
      {
        return "Device";
      }
    }

    public static string Name
    {
      get
      {
        return DeviceUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("DeviceUID: {0}", this.ValueAsBase64String());
    }

    /// <summary>
    /// The body matches the override in ReferenceFrameUID, and GetType() resolves on the instance,
    /// so the result equals what the inherited override would give. For a HeadingDeviceUID, both
    /// hash "Ixmebex.UID.HeadingDeviceUID".
    /// </summary>
    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// Returns 13 types in this order: DeviceUID, AcousticDeviceUID, TransceiverDeviceUID,
    /// BeaconDeviceUID, then the position, pitch-roll, heading, pitch-roll-heading, depth, report
    /// and generic classes, NavControllerDeviceUID and TODDeviceUID. The acoustic call contributes
    /// three entries because it appends its own two children. In ReferenceFrameUID's list these
    /// occupy indexes 7 to 19.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (DeviceUID));
      typeList.AddRange(AcousticDeviceUID.GetDerivedTypes());
      typeList.AddRange(PositionDeviceUID.GetDerivedTypes());
      typeList.AddRange(PitchRollDeviceUID.GetDerivedTypes());
      typeList.AddRange(HeadingDeviceUID.GetDerivedTypes());
      typeList.AddRange(PitchRollHeadingDeviceUID.GetDerivedTypes());
      typeList.AddRange(DepthDeviceUID.GetDerivedTypes());
      typeList.AddRange(ReportDeviceUID.GetDerivedTypes());
      typeList.AddRange(GenericDeviceUID.GetDerivedTypes());
      typeList.AddRange(NavControllerDeviceUID.GetDerivedTypes());
      typeList.AddRange(TODDeviceUID.GetDerivedTypes());
      return typeList;
    }
  }

  /// <summary>
  /// Intermediate device class whose GetDerivedTypes adds TransceiverDeviceUID and BeaconDeviceUID
  /// after itself. It declares Name but no CategoryName.
  /// </summary>
  [Serializable]
  public class AcousticDeviceUID : DeviceUID
  {
    public AcousticDeviceUID()
    {
    }

    public AcousticDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public AcousticDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// Gives "Acoustic", while AcousticDeviceUID.CategoryName resolves to DeviceUID's "Device", so
    /// callers wanting this class's own label must read Name.
    /// </summary>
    public static string Name
    {
      get
      {
        return "Acoustic";
      }
    }

    public override string ToString()
    {
      return string.Format("AcousticDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// Returns three entries: AcousticDeviceUID, TransceiverDeviceUID, BeaconDeviceUID, in that
    /// order.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (AcousticDeviceUID));
      typeList.AddRange(TransceiverDeviceUID.GetDerivedTypes());
      typeList.AddRange(BeaconDeviceUID.GetDerivedTypes());
      return typeList;
    }
  }

  /// <summary>
  /// Leaf of the acoustic branch. Neither this class nor AcousticDeviceUID declares CategoryName,
  /// so through this type it still reads "Device".
  /// </summary>
  [Serializable]
  public class TransceiverDeviceUID : AcousticDeviceUID
  {
    public TransceiverDeviceUID()
    {
    }

    public TransceiverDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public TransceiverDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string Name
    {
      get
      {
        return "Transceiver";
      }
    }

    public override string ToString()
    {
      return string.Format("TransceiverDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// A leaf returns a one-element list holding only its own type; every class below that names no
    /// children follows the same pattern.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (TransceiverDeviceUID));
      return typeList;
    }
  }

  /// <summary>
  /// Sibling of TransceiverDeviceUID under AcousticDeviceUID, with the same shape. Its Name is
  /// "Beacon", which is separate from BeaconGroupReferenceFrameUID's "Beacon Group", and the two
  /// classes are not related by inheritance.
  /// </summary>
  [Serializable]
  public class BeaconDeviceUID : AcousticDeviceUID
  {
    public BeaconDeviceUID()
    {
    }

    public BeaconDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public BeaconDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string Name
    {
      get
      {
        return "Beacon";
      }
    }

    public override string ToString()
    {
      return string.Format("BeaconDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (BeaconDeviceUID));
      return typeList;
    }
  }

  /// <summary>
  /// A direct DeviceUID leaf listed by DeviceUID.GetDerivedTypes. Like PitchRollDeviceUID,
  /// HeadingDeviceUID, PitchRollHeadingDeviceUID and TODDeviceUID, it sets Name only, so its
  /// CategoryName reads "Device".
  /// </summary>
  [Serializable]
  public class PositionDeviceUID : DeviceUID
  {
    public PositionDeviceUID()
    {
    }

    public PositionDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public PositionDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string Name
    {
      get
      {
        return "Position";
      }
    }

    public override string ToString()
    {
      return string.Format("PositionDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (PositionDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class PitchRollDeviceUID : DeviceUID
  {
    public PitchRollDeviceUID()
    {
    }

    public PitchRollDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public PitchRollDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string Name
    {
      get
      {
        return "PitchRoll";
      }
    }

    public override string ToString()
    {
      return string.Format("PitchRollDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (PitchRollDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class HeadingDeviceUID : DeviceUID
  {
    public HeadingDeviceUID()
    {
    }

    public HeadingDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public HeadingDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string Name
    {
      get
      {
        return "Heading";
      }
    }

    public override string ToString()
    {
      return string.Format("HeadingDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (HeadingDeviceUID));
      return typeList;
    }
  }

  /// <summary>
  /// Derives from DeviceUID, but DeviceUID.GetDerivedTypes contains no call for it, so it is absent
  /// from DeviceUID's and ReferenceFrameUID's lists. Its own GetDerivedTypes returns just itself
  /// when called directly.
  /// </summary>
  [Serializable]
  public class PANDeviceUID : DeviceUID
  {
    public PANDeviceUID()
    {
    }

    public PANDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public PANDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// Name only; CategoryName through this type resolves to DeviceUID's "Device".
    /// </summary>
    public static string Name
    {
      get
      {
        return "PAN";
      }
    }

    public override string ToString()
    {
      return string.Format("PANDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (PANDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class PitchRollHeadingDeviceUID : DeviceUID
  {
    public PitchRollHeadingDeviceUID()
    {
    }

    public PitchRollHeadingDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public PitchRollHeadingDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string Name
    {
      get
      {
        return "PitchRollHeading";
      }
    }

    public override string ToString()
    {
      return string.Format("PitchRollHeadingDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (PitchRollHeadingDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class DepthDeviceUID : DeviceUID
  {
    public DepthDeviceUID()
    {
    }

    public DepthDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public DepthDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// Declares its own CategoryName, so unlike the position or heading classes,
    /// DepthDeviceUID.CategoryName and Name give the same text.
    /// </summary>
    public static string CategoryName
    {
      get
      {
        return "Depth";
      }
    }

    public static string Name
    {
      get
      {
        return DepthDeviceUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("DepthDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (DepthDeviceUID));
      return typeList;
    }
  }

  /// <summary>
  /// Like DepthDeviceUID and GenericDeviceUID, it hides DeviceUID's CategoryName with its own text,
  /// which Name then returns.
  /// </summary>
  [Serializable]
  public class ReportDeviceUID : DeviceUID
  {
    public ReportDeviceUID()
    {
    }

    public ReportDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public ReportDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Report";
      }
    }

    public static string Name
    {
      get
      {
        return ReportDeviceUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("ReportDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (ReportDeviceUID));
      return typeList;
    }
  }

  /// <summary>
  /// A DeviceUID leaf whose category text and ToString label both differ from its class name, so
  /// matching by class name finds neither.
  /// </summary>
  [Serializable]
  public class NavControllerDeviceUID : DeviceUID
  {
    public NavControllerDeviceUID()
    {
    }

    public NavControllerDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public NavControllerDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        // The category text is "NSH", not derived from the class name, so code comparing against
        // CategoryName must use this exact string.
        return "NSH";
      }
    }

    public static string Name
    {
      get
      {
        return NavControllerDeviceUID.CategoryName;
      }
    }

    /// <summary>
    /// The label written is "NavigationSensorHubDeviceUID", not the class name, so log lines for
    /// these identifiers do not contain "NavControllerDeviceUID".
    /// </summary>
    public override string ToString()
    {
      return string.Format("NavigationSensorHubDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (NavControllerDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class TODDeviceUID : DeviceUID
  {
    public TODDeviceUID()
    {
    }

    public TODDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public TODDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string Name
    {
      get
      {
        return "TOD";
      }
    }

    public override string ToString()
    {
      return string.Format("TODDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (TODDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class GenericDeviceUID : DeviceUID
  {
    public GenericDeviceUID()
    {
    }

    public GenericDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public GenericDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Generic";
      }
    }

    public static string Name
    {
      get
      {
        return GenericDeviceUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("GenericDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (GenericDeviceUID));
      return typeList;
    }
  }

  /// <summary>
  /// Derives from DeviceUID but, like PANDeviceUID, is not called from DeviceUID.GetDerivedTypes,
  /// so it does not appear in the aggregated lists.
  /// </summary>
  [Serializable]
  public class INSDeviceUID : DeviceUID
  {
    public INSDeviceUID()
    {
    }

    public INSDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public INSDeviceUID(UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This Name contains a space and does not match the class name; CategoryName through this type
    /// resolves to DeviceUID's "Device".
    /// </summary>
    public static string Name
    {
      get
      {
        return "Lodestar INS";
      }
    }

    public override string ToString()
    {
      return string.Format("INSDeviceUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (INSDeviceUID));
      return typeList;
    }
  }

  /// <summary>
  /// Sits under DataObjectUID rather than the reference frame tree, so no GetDerivedTypes in the
  /// reference frame tree includes it; its own list contains only itself. The four classes after it
  /// follow the same pattern.
  /// </summary>
  [Serializable]
  public class AlarmUID : DataObjectUID
  {
    public AlarmUID()
    {
    }

    public AlarmUID(long nValue)
      : base(nValue)
    {
    }

    public AlarmUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Alarm";
      }
    }

    public static string Name
    {
      get
      {
        return AlarmUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("AlarmUID: {0}", this.ValueAsBase64String());
    }

    /// <summary>
    /// Hashes by runtime type name, so every AlarmUID gets the same code whatever its value, and
    /// AlarmStateChangeUID gets a different one.
    /// </summary>
    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (AlarmUID));
      return typeList;
    }
  }

  /// <summary>
  /// Shares the "Alarm" prefix in its name only; it does not derive from AlarmUID, so an AlarmUID
  /// reference cannot hold one.
  /// </summary>
  [Serializable]
  public class AlarmStateChangeUID : DataObjectUID
  {
    public AlarmStateChangeUID()
    {
    }

    public AlarmStateChangeUID(long nValue)
      : base(nValue)
    {
    }

    public AlarmStateChangeUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "AlarmStateChange";
      }
    }

    public static string Name
    {
      get
      {
        return AlarmStateChangeUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("AlarmStateChangeUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (AlarmStateChangeUID));
      return typeList;
    }
  }

  /// <summary>
  /// Separate from AcousticEventUID: neither derives from the other, as both extend DataObjectUID
  /// directly.
  /// </summary>
  [Serializable]
  public class EventUID : DataObjectUID
  {
    public EventUID()
    {
    }

    public EventUID(long nValue)
      : base(nValue)
    {
    }

    public EventUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Event";
      }
    }

    public static string Name
    {
      get
      {
        return EventUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("EventUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (EventUID));
      return typeList;
    }
  }

  /// <summary>
  /// A data-object identifier, not a device one; it does not derive from AcousticDeviceUID, so
  /// AcousticDeviceUID.GetDerivedTypes never returns it.
  /// </summary>
  [Serializable]
  public class AcousticCycleUID : DataObjectUID
  {
    public AcousticCycleUID()
    {
    }

    public AcousticCycleUID(long nValue)
      : base(nValue)
    {
    }

    public AcousticCycleUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "AcousticCycle";
      }
    }

    public static string Name
    {
      get
      {
        return AcousticCycleUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("AcousticCycleUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (AcousticCycleUID));
      return typeList;
    }
  }

  [Serializable]
  public class AcousticEventUID : DataObjectUID
  {
    public AcousticEventUID()
    {
    }

    public AcousticEventUID(long nValue)
      : base(nValue)
    {
    }

    public AcousticEventUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "AcousticEvent";
      }
    }

    public static string Name
    {
      get
      {
        return AcousticEventUID.CategoryName;
      }
    }

    /// <summary>
    /// Produces "AcousticEventUID: " plus the base64 value; the label is the only text that
    /// separates it from an EventUID with the same value.
    /// </summary>
    public override string ToString()
    {
      return string.Format("AcousticEventUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (AcousticEventUID));
      return typeList;
    }
  }

  /// <summary>
  /// Intermediate frame class whose subtree holds the rig, ship, ROV, structure and diver frames;
  /// each of those hides CategoryName with its own text.
  /// </summary>
  [Serializable]
  public class VehicleReferenceFrameUID : ReferenceFrameUID
  {
    public VehicleReferenceFrameUID()
    {
    }

    public VehicleReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public VehicleReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Vehicle";
      }
    }

    public static string Name
    {
      get
      {
        return VehicleReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("VehicleReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// Returns six entries, this type first and then the rig, ship, ROV, structure and diver
    /// classes in call order. These occupy indexes 1 to 6 of ReferenceFrameUID's list, ahead of
    /// DeviceUID at 7.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (VehicleReferenceFrameUID));
      typeList.AddRange(RigReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(ShipReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(ROVReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(StructureReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(DiverReferenceFrameUID.GetDerivedTypes());
      return typeList;
    }
  }

  /// <summary>
  /// A ReferenceFrameUID leaf listed directly by the root.
  /// </summary>
  [Serializable]
  public class WorldReferenceFrameUID : ReferenceFrameUID
  {
    public WorldReferenceFrameUID()
    {
    }

    public WorldReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public WorldReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "World";
      }
    }

    public static string Name
    {
      get
      {
        return WorldReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("WorldReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// Sits at index 21 of ReferenceFrameUID's list, after WayPointReferenceFrameUID, because the
    /// root calls the way point class first.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (WorldReferenceFrameUID));
      return typeList;
    }
  }

  [Serializable]
  public class WayPointReferenceFrameUID : ReferenceFrameUID
  {
    public WayPointReferenceFrameUID()
    {
    }

    public WayPointReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public WayPointReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "WayPoint";
      }
    }

    public static string Name
    {
      get
      {
        return WayPointReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("WayPointReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (WayPointReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// Derives from ReferenceFrameUID, but ReferenceFrameUID.GetDerivedTypes contains no call for it,
  /// so it is absent from that list.
  /// </summary>
  [Serializable]
  public class TemporaryReferenceFrameUID : ReferenceFrameUID
  {
    public TemporaryReferenceFrameUID()
    {
    }

    public TemporaryReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public TemporaryReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// Returns "World", the same text as WorldReferenceFrameUID.CategoryName, so code grouping by
    /// category name puts both types together; ToString and GetStaticHashCode still tell them
    /// apart.
    /// </summary>
    public static string CategoryName
    {
      get
      {
        return "World";
      }
    }

    public static string Name
    {
      get
      {
        return TemporaryReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("TemporaryReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (TemporaryReferenceFrameUID));
      return typeList;
    }
  }

  [Serializable]
  public class BeaconGroupReferenceFrameUID : ReferenceFrameUID
  {
    public BeaconGroupReferenceFrameUID()
    {
    }

    public BeaconGroupReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public BeaconGroupReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        // The only category text in this tree that contains a space.
        return "Beacon Group";
      }
    }

    public static string Name
    {
      get
      {
        return BeaconGroupReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("BeaconGroupReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (BeaconGroupReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// A leaf listed last by ReferenceFrameUID.GetDerivedTypes.
  /// </summary>
  [Serializable]
  public class ArrayReferenceFrameUID : ReferenceFrameUID
  {
    public ArrayReferenceFrameUID()
    {
    }

    public ArrayReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public ArrayReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Array";
      }
    }

    public static string Name
    {
      get
      {
        return ArrayReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("ArrayReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (ArrayReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// First of the five vehicle subclasses; like the others it is a leaf whose list holds only
  /// itself.
  /// </summary>
  [Serializable]
  public class RigReferenceFrameUID : VehicleReferenceFrameUID
  {
    public RigReferenceFrameUID()
    {
    }

    public RigReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public RigReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Rig";
      }
    }

    public static string Name
    {
      get
      {
        return RigReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("RigReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    /// <summary>
    /// Instances of this class hash by "Ixmebex.UID.RigReferenceFrameUID", which differs from the
    /// vehicle base class hash.
    /// </summary>
    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (RigReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// Vehicle leaf at index 3 of ReferenceFrameUID's list, between the rig and ROV classes.
  /// </summary>
  [Serializable]
  public class ShipReferenceFrameUID : VehicleReferenceFrameUID
  {
    public ShipReferenceFrameUID()
    {
    }

    public ShipReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public ShipReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Ship";
      }
    }

    public static string Name
    {
      get
      {
        return ShipReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("ShipReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (ShipReferenceFrameUID));
      return typeList;
    }
  }

  [Serializable]
  public class ROVReferenceFrameUID : VehicleReferenceFrameUID
  {
    public ROVReferenceFrameUID()
    {
    }

    public ROVReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public ROVReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "ROV";
      }
    }

    public static string Name
    {
      get
      {
        return ROVReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("ROVReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (ROVReferenceFrameUID));
      return typeList;
    }
  }

  [Serializable]
  public class StructureReferenceFrameUID : VehicleReferenceFrameUID
  {
    public StructureReferenceFrameUID()
    {
    }

    public StructureReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public StructureReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Structure";
      }
    }

    public static string Name
    {
      get
      {
        return StructureReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("StructureReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (StructureReferenceFrameUID));
      return typeList;
    }
  }

  [Serializable]
  public class DiverReferenceFrameUID : VehicleReferenceFrameUID
  {
    public DiverReferenceFrameUID()
    {
    }

    public DiverReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public DiverReferenceFrameUID(UIDType tUID)
      : base(tUID)
    {
    }
    public static string CategoryName
    {
      get
      {
        return "Diver";
      }
    }

    public static string Name
    {
      get
      {
        return DiverReferenceFrameUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("DiverReferenceFrameUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// Last entry of VehicleReferenceFrameUID's list, so in ReferenceFrameUID's list it sits at
    /// index 6, just before DeviceUID.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (DiverReferenceFrameUID));
      return typeList;
    }
  }
}
