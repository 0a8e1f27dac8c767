// Stand-in for the host application's plugin SDK and for the super-resolution module behind
// its messenger. The real SDK and module are not to be had; this holds only what the plug-in
// calls. The module drives display hardware and is not rebuilt: it is answered from memory.
using System;
using System.Windows;
using PluginAPI.Proto;

namespace PluginAPI
{
    /// <summary>
    /// 插件接口，宿主通过它创建并驱动插件
    /// </summary>
    public interface IPluginAPI
    {
        void SetCapability(string abilityStr);

        bool GetCapability();

        bool SetPluginStatus(string status);

        bool DisposePlugin();

        UIElement GetCurrentControl();

        int GetMessageModule();

        int Preload();
    }

    /// <summary>
    /// 宿主的日志，写到标准输出
    /// </summary>
    public static class LogHelper
    {
        public static void WriteLog(string line)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, line);
        }
    }

    /// <summary>
    /// 宿主的使用统计，写到日志
    /// </summary>
    public static class BDataMethod
    {
        public static void clickEvent(string eventId, string type, string value)
        {
            LogHelper.WriteLog(string.Format("BData click {0} {1} {2}", eventId, type, value));
        }
    }

    /// <summary>
    /// 宿主的消息通道：把命令交给超解像模块，并把模块的回复交给宿主
    /// </summary>
    public class LPCMsgHelper
    {
        private int _srMode;

        public static LPCMsgHelper Instance { get; } = new LPCMsgHelper();

        /// <summary>
        /// 宿主设置：把模块的 JSON 回复交给对应的插件
        /// </summary>
        public Func<string, bool> Reply { get; set; }

        public void SendMsgToModule(string cmd, PCMMessageModule module)
        {
            LogHelper.WriteLog(string.Format("Send {0} to {1}", cmd, module));
            if (cmd == "sropen_scenario_auto")
            {
                _srMode = 1;
            }
            else if (cmd == "srclose")
            {
                _srMode = 0;
            }
            var mode = cmd == "get_sr_mode" ? _srMode : 0;
            Reply?.Invoke(string.Format("{{\"Cmd\":\"{0}\",\"SR_Mode\":{1}}}", cmd, mode));
        }
    }
}

namespace PluginAPI.Proto
{
    public enum PCMMessageModule
    {
        MODULE_SUPERRESOLUTION = 2001
    }
}

namespace PluginAPI.Messenger.Data
{
    public enum CmdType
    {
        Get_SR_Mode,
        Sropen_Scenario_Auto,
        SrClose
    }
}
