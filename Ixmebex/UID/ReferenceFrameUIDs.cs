using System;
using System.Collections.Generic;

namespace Ixmebex.UID
{
  /// <summary>
  /// The [Serializable] attribute makes the full type name part of the serialized form. Moving or
  /// renaming the class changes that name, and data already written under the old name no longer
  /// binds to it.
  /// </summary>
  [Serializable]
  public class ReferenceFrameUID : PhysicalObjectUID
  {
    /// <summary>
    /// The parameterless constructor leaves the value as the base class initialises it.
    /// </summary>
    public ReferenceFrameUID()
    {
    }

    /// <summary>
    /// The raw 64-bit value is passed unchanged to the base class.
    /// </summary>
    public ReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    /// <summary>
    /// Builds this UID from an existing UIDType value, which is handled by the base class.
    /// </summary>
    public ReferenceFrameUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This is a static member, so it is chosen by the compile-time type named in the call and not
    /// by the instance. Subclasses that declare their own CategoryName hide this one; they do not
    /// override it.
    /// </summary>
    public static string CategoryName
    {
      get
      {
        return "ReferenceFrame";
      }
    }

    /// <summary>
    /// Name is also static and is hidden by each subclass in the same way. Reading it through a
    /// base-typed reference always gives the base class text.
    /// </summary>
    public static string Name
    {
      get
      {
        return Ixmebex.UID.ReferenceFrameUID.CategoryName;
      }
    }

    /// <summary>
    /// The prefix is a fixed literal rather than the type name, so renaming the class does not
    /// change this text. The value is shown as Base64, for example "ReferenceFrameUID: " followed
    /// by the encoded value.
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
    /// Walks the tree depth first and puts the parent before its children. The result starts with
    /// this type, then DeviceUID followed by all of its sub-kinds, and so on down each branch. Each
    /// child is listed once, so the result has no duplicates as long as no class is added under two
    /// parents.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      // A new list is built on every call, so callers may modify the result without affecting
      // later calls.
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (Ixmebex.UID.ReferenceFrameUID));
      // The order of these calls fixes the order of the returned list. Callers that rely on
      // position will see a change if calls are reordered or inserted.
      typeList.AddRange(Ixmebex.UID.VehicleReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.DeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.WayPointReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.WorldReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.BeaconGroupReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.ArrayReferenceFrameUID.GetDerivedTypes());
      return typeList;
    }
  }

  [Serializable]
  public class DeviceUID : Ixmebex.UID.ReferenceFrameUID
  {
    public DeviceUID()
    {
    }

    public DeviceUID(long nValue)
      : base(nValue)
    {
    }

    public DeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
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
        return Ixmebex.UID.DeviceUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("DeviceUID: {0}", this.ValueAsBase64String());
    }

    /// <summary>
    /// This gives the same type-only hash as ReferenceFrameUID, but the type name string differs,
    /// so DeviceUID and ReferenceFrameUID produce different codes.
    /// </summary>
    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// DeviceUID contributes its own type, then the AcousticDeviceUID branch, which is itself,
    /// TransceiverDeviceUID and BeaconDeviceUID. After that come the single-type device lists in
    /// the order of the calls below.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (Ixmebex.UID.DeviceUID));
      typeList.AddRange(Ixmebex.UID.AcousticDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.PositionDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.PitchRollDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.HeadingDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.PitchRollHeadingDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.DepthDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.ReportDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.GenericDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.NavControllerDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.TODDeviceUID.GetDerivedTypes());
      return typeList;
    }
  }

  [Serializable]
  public class AcousticDeviceUID : Ixmebex.UID.DeviceUID
  {
    public AcousticDeviceUID()
    {
    }

    public AcousticDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public AcousticDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// AcousticDeviceUID declares no CategoryName of its own. AcousticDeviceUID.CategoryName
    /// therefore binds to DeviceUID.CategoryName and yields "Device", while Name yields "Acoustic".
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
    /// The result is exactly three entries in this order: AcousticDeviceUID, TransceiverDeviceUID,
    /// BeaconDeviceUID.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (Ixmebex.UID.AcousticDeviceUID));
      typeList.AddRange(Ixmebex.UID.TransceiverDeviceUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.BeaconDeviceUID.GetDerivedTypes());
      return typeList;
    }
  }

  [Serializable]
  public class TransceiverDeviceUID : Ixmebex.UID.AcousticDeviceUID
  {
    public TransceiverDeviceUID()
    {
    }

    public TransceiverDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public TransceiverDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device".
    /// </summary>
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
    /// This is a leaf, so the list holds only this type.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (Ixmebex.UID.TransceiverDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class BeaconDeviceUID : Ixmebex.UID.AcousticDeviceUID
  {
    public BeaconDeviceUID()
    {
    }

    public BeaconDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public BeaconDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device".
    /// </summary>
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
      typeList.Add(typeof (Ixmebex.UID.BeaconDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class PositionDeviceUID : Ixmebex.UID.DeviceUID
  {
    public PositionDeviceUID()
    {
    }

    public PositionDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public PositionDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device".
    /// </summary>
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
      typeList.Add(typeof (Ixmebex.UID.PositionDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class PitchRollDeviceUID : Ixmebex.UID.DeviceUID
  {
    public PitchRollDeviceUID()
    {
    }

    public PitchRollDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public PitchRollDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device".
    /// </summary>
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
      typeList.Add(typeof (Ixmebex.UID.PitchRollDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class HeadingDeviceUID : Ixmebex.UID.DeviceUID
  {
    public HeadingDeviceUID()
    {
    }

    public HeadingDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public HeadingDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device".
    /// </summary>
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
      typeList.Add(typeof (Ixmebex.UID.HeadingDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class PANDeviceUID : Ixmebex.UID.DeviceUID
  {
    public PANDeviceUID()
    {
    }

    public PANDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public PANDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device".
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
      typeList.Add(typeof (Ixmebex.UID.PANDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class PitchRollHeadingDeviceUID : Ixmebex.UID.DeviceUID
  {
    public PitchRollHeadingDeviceUID()
    {
    }

    public PitchRollHeadingDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public PitchRollHeadingDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device".
    /// </summary>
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
      typeList.Add(typeof (Ixmebex.UID.PitchRollHeadingDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class DepthDeviceUID : Ixmebex.UID.DeviceUID
  {
    public DepthDeviceUID()
    {
    }

    public DepthDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public DepthDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This hides DeviceUID.CategoryName, so DepthDeviceUID reports "Depth" and not "Device".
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
        return Ixmebex.UID.DepthDeviceUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.DepthDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class ReportDeviceUID : Ixmebex.UID.DeviceUID
  {
    public ReportDeviceUID()
    {
    }

    public ReportDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public ReportDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This hides DeviceUID.CategoryName, so the category read through this class is "Report".
    /// </summary>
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
        return Ixmebex.UID.ReportDeviceUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.ReportDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class NavControllerDeviceUID : Ixmebex.UID.DeviceUID
  {
    public NavControllerDeviceUID()
    {
    }

    public NavControllerDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public NavControllerDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This hides DeviceUID.CategoryName. Name returns the same text, "NSH".
    /// </summary>
    public static string CategoryName
    {
      get
      {
        return "NSH";
      }
    }

    public static string Name
    {
      get
      {
        return Ixmebex.UID.NavControllerDeviceUID.CategoryName;
      }
    }

    /// <summary>
    /// The prefix here does not match the class name, so parse or search log text by this literal
    /// and not by the type name.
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
      typeList.Add(typeof (Ixmebex.UID.NavControllerDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class TODDeviceUID : Ixmebex.UID.DeviceUID
  {
    public TODDeviceUID()
    {
    }

    public TODDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public TODDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device".
    /// </summary>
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
      typeList.Add(typeof (Ixmebex.UID.TODDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class GenericDeviceUID : Ixmebex.UID.DeviceUID
  {
    public GenericDeviceUID()
    {
    }

    public GenericDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public GenericDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This hides DeviceUID.CategoryName, so the category read through this class is "Generic".
    /// </summary>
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
        return Ixmebex.UID.GenericDeviceUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.GenericDeviceUID));
      return typeList;
    }
  }

  [Serializable]
  public class INSDeviceUID : Ixmebex.UID.DeviceUID
  {
    public INSDeviceUID()
    {
    }

    public INSDeviceUID(long nValue)
      : base(nValue)
    {
    }

    public INSDeviceUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// There is no CategoryName here, so a lookup through this class resolves to DeviceUID's
    /// "Device". Only Name differs.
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
      typeList.Add(typeof (Ixmebex.UID.INSDeviceUID));
      return typeList;
    }
  }

  /// <summary>
  /// AlarmUID derives from DataObjectUID, so it is outside the reference frame tree and never
  /// appears in ReferenceFrameUID.GetDerivedTypes.
  /// </summary>
  [Serializable]
  public class AlarmUID : Ixmebex.UID.DataObjectUID
  {
    public AlarmUID()
    {
    }

    public AlarmUID(long nValue)
      : base(nValue)
    {
    }

    public AlarmUID(UID.UIDType tUID)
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
        return Ixmebex.UID.AlarmUID.CategoryName;
      }
    }

    public override string ToString()
    {
      return string.Format("AlarmUID: {0}", this.ValueAsBase64String());
    }

    public override int GetStaticHashCode()
    {
        return GetType().ToString().GetHashCode();
    }
    /// <summary>
    /// This is a leaf, so the list holds only AlarmUID.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (Ixmebex.UID.AlarmUID));
      return typeList;
    }
  }

  /// <summary>
  /// AlarmStateChangeUID derives from DataObjectUID, beside AlarmUID and not beneath it, so
  /// AlarmUID.GetDerivedTypes does not include it.
  /// </summary>
  [Serializable]
  public class AlarmStateChangeUID : Ixmebex.UID.DataObjectUID
  {
    public AlarmStateChangeUID()
    {
    }

    public AlarmStateChangeUID(long nValue)
      : base(nValue)
    {
    }

    public AlarmStateChangeUID(UID.UIDType tUID)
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
        return Ixmebex.UID.AlarmStateChangeUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.AlarmStateChangeUID));
      return typeList;
    }
  }

  /// <summary>
  /// EventUID derives from DataObjectUID and has no sub-kinds. AcousticEventUID is a sibling, not a
  /// child.
  /// </summary>
  [Serializable]
  public class EventUID : Ixmebex.UID.DataObjectUID
  {
    public EventUID()
    {
    }

    public EventUID(long nValue)
      : base(nValue)
    {
    }

    public EventUID(UID.UIDType tUID)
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
        return Ixmebex.UID.EventUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.EventUID));
      return typeList;
    }
  }

  /// <summary>
  /// AcousticCycleUID derives from DataObjectUID, so it is outside both the device and reference
  /// frame lists.
  /// </summary>
  [Serializable]
  public class AcousticCycleUID : Ixmebex.UID.DataObjectUID
  {
    public AcousticCycleUID()
    {
    }

    public AcousticCycleUID(long nValue)
      : base(nValue)
    {
    }

    public AcousticCycleUID(UID.UIDType tUID)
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
        return Ixmebex.UID.AcousticCycleUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.AcousticCycleUID));
      return typeList;
    }
  }

  /// <summary>
  /// AcousticEventUID derives from DataObjectUID directly, so EventUID.GetDerivedTypes does not
  /// contain it.
  /// </summary>
  [Serializable]
  public class AcousticEventUID : Ixmebex.UID.DataObjectUID
  {
    public AcousticEventUID()
    {
    }

    public AcousticEventUID(long nValue)
      : base(nValue)
    {
    }

    public AcousticEventUID(UID.UIDType tUID)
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
        return Ixmebex.UID.AcousticEventUID.CategoryName;
      }
    }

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
      typeList.Add(typeof (Ixmebex.UID.AcousticEventUID));
      return typeList;
    }
  }

  /// <summary>
  /// This is the vehicle branch of the reference frame tree. Its five leaf kinds are gathered by
  /// GetDerivedTypes below.
  /// </summary>
  [Serializable]
  public class VehicleReferenceFrameUID : Ixmebex.UID.ReferenceFrameUID
  {
    public VehicleReferenceFrameUID()
    {
    }

    public VehicleReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public VehicleReferenceFrameUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This hides ReferenceFrameUID.CategoryName. The vehicle subclasses in turn hide this one with
    /// their own text.
    /// </summary>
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
        return Ixmebex.UID.VehicleReferenceFrameUID.CategoryName;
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
    /// The result has six entries: VehicleReferenceFrameUID, then Rig, Ship, ROV, Structure and
    /// Diver, in the order of the calls.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (Ixmebex.UID.VehicleReferenceFrameUID));
      typeList.AddRange(Ixmebex.UID.RigReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.ShipReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.ROVReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.StructureReferenceFrameUID.GetDerivedTypes());
      typeList.AddRange(Ixmebex.UID.DiverReferenceFrameUID.GetDerivedTypes());
      return typeList;
    }
  }

  [Serializable]
  public class WorldReferenceFrameUID : Ixmebex.UID.ReferenceFrameUID
  {
    public WorldReferenceFrameUID()
    {
    }

    public WorldReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public WorldReferenceFrameUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This hides ReferenceFrameUID.CategoryName, so the category read through this class is
    /// "World".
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
        return Ixmebex.UID.WorldReferenceFrameUID.CategoryName;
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
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (Ixmebex.UID.WorldReferenceFrameUID));
      return typeList;
    }
  }

  [Serializable]
  public class WayPointReferenceFrameUID : Ixmebex.UID.ReferenceFrameUID
  {
    public WayPointReferenceFrameUID()
    {
    }

    public WayPointReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public WayPointReferenceFrameUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This hides ReferenceFrameUID.CategoryName, so the category read through this class is
    /// "WayPoint".
    /// </summary>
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
        return Ixmebex.UID.WayPointReferenceFrameUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.WayPointReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// TemporaryReferenceFrameUID derives from ReferenceFrameUID like the other frame kinds.
  /// </summary>
  [Serializable]
  public class TemporaryReferenceFrameUID : Ixmebex.UID.ReferenceFrameUID
  {
    public TemporaryReferenceFrameUID()
    {
    }

    public TemporaryReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public TemporaryReferenceFrameUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This returns the same text as WorldReferenceFrameUID.CategoryName, so a lookup keyed only on
    /// category text cannot tell the two apart.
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
        return Ixmebex.UID.TemporaryReferenceFrameUID.CategoryName;
      }
    }

    /// <summary>
    /// The prefix is "TemporaryReferenceFrameUID", so ToString does tell it apart from a world
    /// frame even though the category text is the same.
    /// </summary>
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
      typeList.Add(typeof (Ixmebex.UID.TemporaryReferenceFrameUID));
      return typeList;
    }
  }

  [Serializable]
  public class BeaconGroupReferenceFrameUID : Ixmebex.UID.ReferenceFrameUID
  {
    public BeaconGroupReferenceFrameUID()
    {
    }

    public BeaconGroupReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public BeaconGroupReferenceFrameUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// The text contains a space, so "Beacon Group" cannot be used where a single-word key is
    /// expected.
    /// </summary>
    public static string CategoryName
    {
      get
      {
        return "Beacon Group";
      }
    }

    public static string Name
    {
      get
      {
        return Ixmebex.UID.BeaconGroupReferenceFrameUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.BeaconGroupReferenceFrameUID));
      return typeList;
    }
  }

  [Serializable]
  public class ArrayReferenceFrameUID : Ixmebex.UID.ReferenceFrameUID
  {
    public ArrayReferenceFrameUID()
    {
    }

    public ArrayReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public ArrayReferenceFrameUID(UID.UIDType tUID)
      : base(tUID)
    {
    }
    /// <summary>
    /// This hides ReferenceFrameUID.CategoryName, so the category read through this class is
    /// "Array".
    /// </summary>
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
        return Ixmebex.UID.ArrayReferenceFrameUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.ArrayReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// This is a leaf under VehicleReferenceFrameUID. An instance is also a ReferenceFrameUID for
  /// type checks.
  /// </summary>
  [Serializable]
  public class RigReferenceFrameUID : Ixmebex.UID.VehicleReferenceFrameUID
  {
    public RigReferenceFrameUID()
    {
    }

    public RigReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public RigReferenceFrameUID(UID.UIDType tUID)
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
        return Ixmebex.UID.RigReferenceFrameUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.RigReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// This is a leaf under VehicleReferenceFrameUID and is listed second in the vehicle
  /// GetDerivedTypes.
  /// </summary>
  [Serializable]
  public class ShipReferenceFrameUID : Ixmebex.UID.VehicleReferenceFrameUID
  {
    public ShipReferenceFrameUID()
    {
    }

    public ShipReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public ShipReferenceFrameUID(UID.UIDType tUID)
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
        return Ixmebex.UID.ShipReferenceFrameUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.ShipReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// This is a leaf under VehicleReferenceFrameUID and is listed third in the vehicle
  /// GetDerivedTypes.
  /// </summary>
  [Serializable]
  public class ROVReferenceFrameUID : Ixmebex.UID.VehicleReferenceFrameUID
  {
    public ROVReferenceFrameUID()
    {
    }

    public ROVReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public ROVReferenceFrameUID(UID.UIDType tUID)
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
        return Ixmebex.UID.ROVReferenceFrameUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.ROVReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// This is a leaf under VehicleReferenceFrameUID and is listed fourth in the vehicle
  /// GetDerivedTypes.
  /// </summary>
  [Serializable]
  public class StructureReferenceFrameUID : Ixmebex.UID.VehicleReferenceFrameUID
  {
    public StructureReferenceFrameUID()
    {
    }

    public StructureReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public StructureReferenceFrameUID(UID.UIDType tUID)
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
        return Ixmebex.UID.StructureReferenceFrameUID.CategoryName;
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
      typeList.Add(typeof (Ixmebex.UID.StructureReferenceFrameUID));
      return typeList;
    }
  }

  /// <summary>
  /// This is the last leaf of the vehicle branch and is listed after Structure in the vehicle
  /// GetDerivedTypes.
  /// </summary>
  [Serializable]
  public class DiverReferenceFrameUID : Ixmebex.UID.VehicleReferenceFrameUID
  {
    public DiverReferenceFrameUID()
    {
    }

    public DiverReferenceFrameUID(long nValue)
      : base(nValue)
    {
    }

    public DiverReferenceFrameUID(UID.UIDType tUID)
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
        return Ixmebex.UID.DiverReferenceFrameUID.CategoryName;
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
    /// This is a leaf, so the list holds only DiverReferenceFrameUID.
    /// </summary>
    public static List<Type> GetDerivedTypes()
    {
      List<Type> typeList = new List<Type>();
      typeList.Add(typeof (Ixmebex.UID.DiverReferenceFrameUID));
      return typeList;
    }
  }
}
