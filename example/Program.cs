/*
 * Runs the plug-in inside a plain WPF window, sends module replies back into it, and disposes it
 * after the window closes.
 */
using System;
using System.Windows;
using PluginAPI;
using UISuperResolution;

namespace SRHost
{
    /// <summary>
    /// 宿主的部分：创建插件，转发模块的回复，显示插件的控件
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            IPluginAPI plugin = new UCSuperResolution();
            plugin.Preload();
            // Replies are dropped while Reply is null, so this must be set before any command
            // reaches the module.
            LPCMsgHelper.Instance.Reply = plugin.SetPluginStatus;
            plugin.SetCapability("{\"F2001\":1}");
            app.Run(new Window { Title = "SRHost", Content = plugin.GetCurrentControl() });
            plugin.DisposePlugin();
        }
    }
}
