using System;
using System.Collections.Generic;
using Ixmebex.Helpers;
using Ixmebex.UID;
using System.Xml;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Meta-data describing a source of positioning-related observation data.
    /// </summary>
    [Serializable]
    public class ObservationSubscriptionSource
    {
        /// <summary>
        /// ctor.
        /// </summary>
        public ObservationSubscriptionSource()
        {
            // A null source and null relative frame are the unset state; Equals and GetHashCode
            // both accept them.
            ObservationSourceUID = null;
            ObservationType = EObservationType.ReferenceFrame;
            ObservationSubType = EObservationSubType.Position;
            WithRespectToUID = null;
        }

        /// <summary>
        /// ctor.
        /// </summary>
        public ObservationSubscriptionSource(ReferenceFrameUID sourceUID, EObservationType observationType, EObservationSubType observationSubType, ReferenceFrameUID withRespectToUID)
        {
            // The UIDs are stored as given, so the caller and this instance share the same UID
            // objects.
            ObservationSourceUID = sourceUID;
            ObservationType = observationType;
            ObservationSubType = observationSubType;
            WithRespectToUID = withRespectToUID;
        }

        /// <summary>
        /// UID of observation source, eg a Long-Baseline Transponder UID (defaults to null).
        /// </summary>
        public ReferenceFrameUID ObservationSourceUID { get; set; }

        /// <summary>
        /// Type of observation source.
        /// </summary>
        public EObservationType ObservationType { get; set; }

        /// <summary>
        /// SubType of observation data, eg Position.
        /// </summary>
        public EObservationSubType ObservationSubType { get; set; }

        /// <summary>
        /// UID of the reference frame the observation is relative to, eg a Transponder UID or the UID of the Ship.
        /// </summary>
        public ReferenceFrameUID WithRespectToUID { get; set; }

        /// <summary>
        /// Hash value.
        /// </summary>
        public override int GetHashCode()
        {
            // Null UIDs add nothing to the hash, so two sources that differ only in which UID is
            // null and which is set can share a hash, which is allowed because Equals still tells
            // them apart.
            int hash = 0;

            if (ObservationSourceUID != null)
            {
                hash = ObservationSourceUID.GetHashCode();
            }

            // XOR combines the parts, so swapping ObservationSourceUID and WithRespectToUID
            // between two sources gives the same hash; this only costs dictionary lookups, never
            // correctness, as long as Equals and this method read the same four fields.
            hash ^= ObservationType.GetHashCode();
            hash ^= ObservationSubType.GetHashCode();

            if (WithRespectToUID != null)
            {
                hash ^= WithRespectToUID.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;

            // The is-check already rejects null, so the null test only makes the intent explicit;
            // any other type, including a base or unrelated object, yields false.
            if ((obj != null) && (obj is ObservationSubscriptionSource))
            {
                ObservationSubscriptionSource rhs = obj as ObservationSubscriptionSource;
                // UIDs are compared with ==, so equality follows whatever == means for
                // ReferenceFrameUID; two null UIDs compare equal here, so a source with no UID
                // still matches another with no UID.
                result = ObservationSourceUID == rhs.ObservationSourceUID &&
                        ObservationType == rhs.ObservationType &&
                        ObservationSubType == rhs.ObservationSubType &&
                        WithRespectToUID == rhs.WithRespectToUID;
            }

            return result;
        }
        /// <summary>
        /// XML serialisation.
        /// </summary>
        /// <param name="doc">Owning document.</param>
        /// <param name="observationSubscriptionSourceElement">Element to write to.</param>
        public void SaveXML(ref XmlDocument doc, ref XmlElement observationSubscriptionSourceElement)
        {
            // A null element makes saving a no-op, so the caller gets no sign that nothing was
            // written.
            if (observationSubscriptionSourceElement == null)
                return;

            // Each save runs only while every earlier one has succeeded, so after a failure the
            // later attributes are not written and the element is left partly filled.
            bool noErrors = true;
            noErrors = noErrors && XMLHelper.SaveEnumAttribute<EObservationType>(ref doc, ref observationSubscriptionSourceElement, "ObservationType", ObservationType);
            noErrors = noErrors && XMLHelper.SaveEnumAttribute<EObservationSubType>(ref doc, ref observationSubscriptionSourceElement, "ObservationSubType", ObservationSubType);
            if (noErrors) BaseUID.SaveUIDToXML(ref doc, ref observationSubscriptionSourceElement, "ObservationSourceUID", ObservationSourceUID);
            if (noErrors) BaseUID.SaveUIDToXML(ref doc, ref observationSubscriptionSourceElement, "WithRespectToUID", WithRespectToUID);            
        }

        /// <summary>
        /// XML deserialisation.
        /// </summary>
        /// <param name="observationSubscriptionSourceElement">Element to read from.</param>
        public void LoadXML(XmlElement observationSubscriptionSourceElement)
        {
            // A null element leaves every property as it was rather than resetting it to the
            // defaults.
            if (observationSubscriptionSourceElement == null)
                return;

            // The fallbacks match the defaults set by the parameterless constructor, so a missing
            // or unreadable attribute loads as ReferenceFrame and Position, just like a freshly
            // made instance.
            ObservationType = XMLHelper.LoadEnumAttribute<EObservationType>(observationSubscriptionSourceElement, "ObservationType", EObservationType.ReferenceFrame);
            ObservationSubType = XMLHelper.LoadEnumAttribute<EObservationSubType>(observationSubscriptionSourceElement, "ObservationSubType", EObservationSubType.Position);
            // The "as" cast turns any loaded UID that is not a ReferenceFrameUID into null, the
            // same as a missing UID.
            ObservationSourceUID = BaseUID.LoadUIDFromXML(observationSubscriptionSourceElement, "ObservationSourceUID") as ReferenceFrameUID;
            WithRespectToUID = BaseUID.LoadUIDFromXML(observationSubscriptionSourceElement, "WithRespectToUID") as ReferenceFrameUID;
        }
    }

    /// <summary>
    /// Event args for observation data.
    /// </summary>
    [Serializable]
    public class ObservationDataEventArgs : EventArgs
    {
        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="oss">Observation source.</param>
        /// <param name="timeStamp">Time of the observation.</param>
        /// <param name="values">Observation payload.</param>
        public ObservationDataEventArgs(ObservationSubscriptionSource oss, PTPDateTime timeStamp, double[] values)
        {
            // The payload array is kept as given, so later changes the sender makes to it are seen
            // by every subscriber holding these args.
            Source = oss;
            TimeStamp = timeStamp;
            Values = values;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="oss">Observation source.</param>
        /// <param name="timeStamp">Time of the observation.</param>
        /// <param name="value">Single observation value.</param>
        public ObservationDataEventArgs(ObservationSubscriptionSource oss, PTPDateTime timeStamp, double value )
        {
            Source = oss;
            TimeStamp = timeStamp;
            // A single reading is wrapped in a one-element array so subscribers can always read
            // Values the same way, for example Values[0] holds the one value and Values.Length is
            // 1.
            Values = new double[1];
            Values[0] = value;
        }

        /// <summary>
        /// Observation Source, eg Ship/Transponder.
        /// </summary>
        public ObservationSubscriptionSource Source { get; set; }

        /// <summary>
        /// Time of the observation.
        /// </summary>
        public PTPDateTime TimeStamp { get; set; }

        /// <summary>
        /// Observation payload.
        /// </summary>
        public double[] Values { get; set; }
    }

    /// <summary>
    /// Delegate for when Job State Changed.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="bLoaded">Whether a job is loaded.</param>
    public delegate void JobStateChangedDelegate(object sender, bool bLoaded);

    /// <summary>
    /// Delegate for when Position Tree Changed.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="positioningTree">The new positioning tree.</param>
    public delegate void PositioningTreeChangedDelegate(object sender, List<HashSet<ReferenceFrameUID>> positioningTree);

    /// <summary>
    /// Delegate to describe the job uid tree has been changed, and potentially the positioning tree.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="tree">The new job uid tree.</param>
    public delegate void JobUIDTreeChangedDelegate(object sender, BaseUIDTree tree);

    /// <summary>
    /// Delegate for when new observation data arrives.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="ea">Observation data.</param>
    public delegate void ObservationDataDelegate(object sender, ObservationDataEventArgs ea);

    /// <summary>
    /// Interface to the Positioning Proxy, so that UI Elements know how to interact with the
    /// rest of the end-to-end positioning system.
    /// </summary>
    public interface IUISubscriptionProxy
    {
        /// <summary>
        /// Method to get reference frame name, given a reference frame uid.
        /// </summary>
        string GetReferenceFrameName(ReferenceFrameUID uid);

        /// <summary>
        /// Get the name of the ref frame parent to the one with the give uid.
        /// </summary>
        string GetReferenceFrameParentName(ReferenceFrameUID uid);

        /// <summary>
        /// Get the uid of the ref frame parent to the one with the give uid.
        /// </summary>
        ReferenceFrameUID GetReferenceFrameParentUID(ReferenceFrameUID uid);

        /// <summary>
        /// Get the positioning tree of the currently loaded job.
        /// </summary>
        List<HashSet<ReferenceFrameUID>> GetPositioningTree();

        /// <summary>
        /// Obtain the job uid tree, so that the UI control can determine all the 
        /// job entities with which it is concerned.
        /// </summary>
        BaseUIDTree GetJobUIDTree();

        /// <summary>
        /// Method to determine whether there is a job loaded into the end-to-end system.
        /// </summary>
        bool IsJobLoaded();

        /// <summary>
        /// Create a new reference frame of the given type in the database, returning the uid of the new object.
        /// </summary>
        /// <param name="parentUID">Null if no parent.</param>
        /// <param name="refFrameType">Type of reference frame to create.</param>
        ReferenceFrameUID CreateReferenceFrame(ReferenceFrameUID parentUID, Type refFrameType);

        /// <summary>
        /// Delete the reference frame with the given uid from the database.
        /// </summary>
        void DeleteReferenceFrame(ReferenceFrameUID uid);

        #region subscription methods

        /// <summary>
        /// Subscribe to be notified when job state changed.
        /// </summary>
        void SubscribeTo_JobStateChanged(JobStateChangedDelegate del);

        /// <summary>
        /// Unsubscribe to be notified when job state changed.
        /// </summary>
        void UnSubscribeTo_JobStateChanged(JobStateChangedDelegate del);

        /// <summary>
        /// Subscribe to be notified when the job uid tree has been changed.
        /// </summary>
        void SubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedDelegate del);

        /// <summary>
        /// Unsubscribe to be notified when the job uid tree has been changed.
        /// </summary>
        void UnSubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedDelegate del);

        /// <summary>
        /// Subscribe to be notified when positioning tree updated.
        /// </summary>
        void SubscribeTo_PositioningTreeUpdate(PositioningTreeChangedDelegate del);

        /// <summary>
        /// Unsubscribe to be notified when positioning tree updated.
        /// </summary>
        void UnSubscribeTo_PositioningTreeUpdate(PositioningTreeChangedDelegate del);

        /// <summary>
        /// Method to start receiving observation data for the specified source. Use of delegates
        /// facilitates support of multiple subscribers from the same UI (e.g. a text and a graph).
        /// </summary>
        /// <param name="del">Delegate to use when new data is sent.</param>
        /// <param name="oi">Observation source instance.</param>
        /// <param name="dMaxDataRateHertz">Maximum data rate to subscribe to. Use MaxValue to mean any rate is acceptable.</param>
        void SubscribeTo_Observation(ObservationDataDelegate del, ObservationSubscriptionSource oi, double dMaxDataRateHertz);

        /// <summary>
        /// Unsubscribe from observations for the specified source. Use of delegates
        /// facilitates support of multiple subscribers from the same UI (e.g. a text and a graph).
        /// </summary>
        /// <param name="del">Delegate to use when new data is sent.</param>
        /// <param name="oi">Observation source instance.</param>
        void UnSubscribeTo_Observation(ObservationDataDelegate del, ObservationSubscriptionSource oi);

        #endregion
    }
}
