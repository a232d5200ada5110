using System.Collections.Generic;
using Ixmebex.HubHelper;
using Ixmebex.Communication;
using System.Net;

namespace PageInterfaces
{
    /// <summary>
    /// Code holding an ILodestar sees only these members, so any class implementing all of them can
    /// stand in for the sensor link.
    /// </summary>
    public interface ILodestar
    {
        #region Sendcommands

        /// <summary>
        /// Queue command to send to the LodeStar connection when it is available
        /// </summary>
        void SendCmd(string sCmd);

        /// <summary>
        /// Send command to the LodeStar connection immediately
        /// </summary>
        void SendCmdNow(string sCmd);

        void SendTelegram(Telegram telegram);

        void SendByteArray(byte[] dbuffer);

        void SendBootLoaderCommandEntrySeq(bool bSendNow);
        #endregion

        #region Methods

        /// <summary>
        /// Get connection state
        /// </summary>
        ConnectionStatus GetStatus();

        /// <summary>
        /// Subscribe to connection state change.
        /// </summary>
        void SubscribeToConnection(ConnectionStatusEvent ev);

        /// <summary>
        /// Unsubscribe to connection state change
        /// </summary>
        void UnsubscribeToConnection(ConnectionStatusEvent ev);

        /// <summary>
        /// Subscribe to DataReceivedEvent
        /// </summary>
        void AddDataReceivedListener(DataReceivedEvent ev);

        /// <summary>
        /// Unsubscribe to DataReceivedEvent
        /// </summary>
        void RemoveDataReceivedListener(DataReceivedEvent ev);

        void Connect();

        void Disconnect();

        void CloseWhenEmpty();       

        /// <summary>
        /// Being uint, nSocket rules out negative values but still accepts values above 65535.
        /// </summary>
        void UpdatePortCfg(IPAddress ip, uint nSocket);

        void SetBootLoaderCommandmode(bool bValue);

        void SetBootLoaderEscape();

        void SetCommandMode(bool bSendNow);

        void SetEscape(bool bSendNow);

        void SetForceEscape(bool bSendNow);

        /// <summary>
        /// The lower-case name is part of the contract, and implementations must match it exactly.
        /// </summary>
        bool isCommandMode();

        bool IsType(HubComms.StreamFormat format);

        void ResetConnection();
        #endregion
    }
}
