/*
 * Holds one module reply; Cmd and SR_Mode match the JSON keys the messenger writes.
 */
using PluginAPI.Messenger.Data;

namespace UISuperResolution.ViewModels
{
    /// <summary>
    /// 超解像模块的回复消息
    /// </summary>
    public class SRArgs
    {
        public CmdType Cmd { get; set; }

        public SRStatus SR_Mode { get; set; }
    }
}
