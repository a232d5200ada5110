/*
 * Names the states of an auto-detect sequence, from connecting and command mode through Lodestar
 * detection, port matching and op-list checks.
 */
namespace HubConfig
{
    #region AutoDetect

    internal enum AutoDetectState { eNONE = 0,
        eCONNECT, eCMD_MODE_SENT, eCONNECTING, eAUTODETECT_FAILED, 
        eLODESTAR_FOUND, eLODESTAR_IN_BOOTLOADER_MODE, eLODESTAR_PORT_DETECTED,
        eOP_LIST_SENT, eLODESTAR_OP_LIST_MATCHES, 
        ePORT_CMD_SENT, eENTER_CMD_MODE, ePORT_CONNECTED, eNEXT_PORT_SETTINGS }

    #endregion
}
