/*
 * Hosts a super-resolution on/off switch as a WPF plugin control that exchanges text commands with
 * a separate module through LPCMsgHelper. The constructor makes an SRModel the DataContext and
 * shows the tip for the model's initial Error, and each Loaded event sends a get request. Replies
 * come back as JSON through SetPluginStatus, and LoadSetting turns them into the model's Status
 * and StartFailed flags or into a choice of visible tip. Clicking the switch sends an open or
 * close command based on the model's Status. Showing or hiding the tip popup and switching are
 * also reported through BDataMethod.clickEvent.
 */
using Newtonsoft.Json;
using PluginAPI;
using PluginAPI.Messenger.Data;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UISuperResolution.ViewModels;

namespace UISuperResolution
{
    /// <summary>
    /// UCSuperResolution.xaml 的交互逻辑
    /// </summary>
    public partial class UCSuperResolution : UserControl, IPluginAPI
    {
        /// <summary>
        /// The one model instance is shared by the bindings, by incoming replies (LoadSetting) and
        /// by host capability setup (InitSetting), so any of them can change what the switch shows.
        /// </summary>
        private SRModel _srmodel;
        /// <summary>
        /// Holds every tip element so SetSRTipsVisibility can show one of them and collapse all the
        /// rest.
        /// </summary>
        private List<UIElement> _tipsUIList;

        public UCSuperResolution()
        {
            InitializeComponent();
            _srmodel = new SRModel();
            // The list must exist before SetSRTipsStatus runs on the next line, because that
            // method walks it.
            _tipsUIList = new List<UIElement>() { tipsInfo, tipsErrorCPU, tipsErrorITS, tipsErrorPower, tipsErrorVideo };
            SetSRTipsStatus(_srmodel.Error);
            this.DataContext = _srmodel;
            this.Loaded += UCSuperResolution_Loaded;
            this.Unloaded += UCSuperResolution_Unloaded;
        }

        private void UCSuperResolution_Loaded(object sender, RoutedEventArgs e)
        {
            // The request is sent again every time the control loads; the answer arrives later and
            // separately, through SetPluginStatus.
            SendGetSRModeCmd();
        }

        private void UCSuperResolution_Unloaded(object sender, RoutedEventArgs e)
        {
            showTips.Visibility = Visibility.Collapsed;
            // Reports "0" under the same event id as the right-click close, so both ways of hiding
            // the popup count the same way.
            BDataMethod.clickEvent("SR1001", "2", "0");
        }

        private void cbx_sr_Click(object sender, RoutedEventArgs e)
        {
            SendSettingCmd();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            showTips.Visibility = Visibility.Visible;
            BDataMethod.clickEvent("SR1001", "2", "1");
        }

        private void Border_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            showTips.Visibility = Visibility.Collapsed;
            BDataMethod.clickEvent("SR1001", "2", "0");
        }

        /// <summary>
        /// 初始化开关设置
        /// </summary>
        private void InitSetting(int status)
        {
            // Any value of 1 or more turns the switch on, so 2 gives true and 0 or a negative
            // value gives false.
            _srmodel.Status = status >= 1;
        }

        /// <summary>
        /// 处理超解像的状态消息
        /// </summary>
        /// <param name="jsondata"></param>
        /// <returns>消息是否被处理</returns>
        private bool LoadSetting(string jsondata)
        {
            SRArgs args = null;
            try
            {
                // Exceptions are swallowed, so malformed JSON and the literal text "null" both
                // leave args null and take the logged failure path below.
                args = JsonConvert.DeserializeObject<SRArgs>(jsondata);
            }
            catch { }

            if (args == null)
            {
                LogHelper.WriteLog(string.Format("Failed: analysis \rjsondata:{0}", jsondata));
                return false;
            }
            switch (args.Cmd)
            {
                case CmdType.Get_SR_Mode:
                    // SR_Mode is read as a number: 0 gives Status false and StartFailed true,
                    // while 1 gives Status true and StartFailed false.
                    _srmodel.Status = (int)args.SR_Mode >= 1;
                    _srmodel.StartFailed = !_srmodel.Status;
                    break;
                case CmdType.Sropen_Scenario_Auto:
                    // For an open reply, SR_Mode is read as an SRStatus and only chooses the tip
                    // and StartFailed; Status is left alone.
                    SetSRTipsStatus(args.SR_Mode);
                    break;
                // SrClose replies and unknown commands are reported back as unhandled.
                case CmdType.SrClose:
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 发送获取使用状态的消息
        /// </summary>
        private void SendGetSRModeCmd()
        {
            // The wire command is the lowercased enum name, so Get_SR_Mode becomes "get_sr_mode".
            var cmdStr = CmdType.Get_SR_Mode.ToString().ToLower();
            LPCMsgHelper.Instance.SendMsgToModule(cmdStr, PluginAPI.Proto.PCMMessageModule.MODULE_SUPERRESOLUTION);

            LogHelper.WriteLog(String.Format("SR Send Cmd {0}", cmdStr));
        }

        /// <summary>
        /// 发送超解像的开关状态信息
        /// </summary>
        private void SendSettingCmd()
        {
            // Status true sends "sropen_scenario_auto" and false sends "srclose".
            var cmd = _srmodel.Status ? CmdType.Sropen_Scenario_Auto : CmdType.SrClose;
            LPCMsgHelper.Instance.SendMsgToModule(cmd.ToString().ToLower(), PluginAPI.Proto.PCMMessageModule.MODULE_SUPERRESOLUTION);

            LogHelper.WriteLog(String.Format("SR Send Cmd {0}", cmd.ToString().ToLower()));

            // The second argument "1" marks a switch change, where the popup events use "2".
            BDataMethod.clickEvent("SR1001", "1", _srmodel.Status ? "1" : "0");
        }

        /// <summary>
        /// 设置无法启动智能超解像的按钮状态
        /// </summary>
        /// <param name="errorStatus">超解像的状态</param>
        private void SetSRTipsStatus(SRStatus errorStatus)
        {
            // Each known status shows its own tip; every status but Ok sets StartFailed.
            switch (errorStatus)
            {
                case SRStatus.Ok:
                    SetSRTipsVisibility(tipsInfo);
                    _srmodel.StartFailed = false;
                    break;
                case SRStatus.Power:
                    SetSRTipsVisibility(tipsErrorPower);
                    _srmodel.StartFailed = true;
                    break;
                case SRStatus.CPUThermal:
                    SetSRTipsVisibility(tipsErrorCPU);
                    _srmodel.StartFailed = true;
                    break;
                case SRStatus.VideoSoft:
                    SetSRTipsVisibility(tipsErrorVideo);
                    _srmodel.StartFailed = true;
                    break;
                case SRStatus.ITSMode:
                    SetSRTipsVisibility(tipsErrorITS);
                    _srmodel.StartFailed = true;
                    break;
                default:
                    // An unlisted status changes no tip visibility, so whichever tip was shown
                    // before stays visible.
                    _srmodel.StartFailed = true;
                    break;
            }
        }

        /// <summary>
        /// 设置tips的显示状态
        /// </summary>
        /// <param name="uiElement">显示的tips UI元素</param>
        private void SetSRTipsVisibility(UIElement uiElement)
        {
            foreach (var item in _tipsUIList)
            {
                // Comparison is by reference, so an element that is not in the list collapses
                // every tip.
                if (item == uiElement)
                {
                    item.Visibility = Visibility.Visible;
                }
                else
                {
                    item.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 设置开关状态
        /// </summary>
        /// <param name="abilityStr"></param>
        public void SetCapability(string abilityStr)
        {
            if (String.IsNullOrEmpty(abilityStr))
                return;

            // A missing F2001 key counts as 0, which turns the switch off; otherwise the value is
            // cast to int and passed to InitSetting, so 1 turns it on.
            var jsonObj = Newtonsoft.Json.Linq.JObject.Parse(abilityStr);

            if (jsonObj == null)
                return;

            // 初始化开关设置
            InitSetting(jsonObj["F2001"] == null ? 0 : (int)jsonObj["F2001"]);
        }

        /// <summary>
        /// 获取开关状态
        /// </summary>
        public bool GetCapability()
        {
            // Returns false whatever the switch state is.
            return false;
        }

        /// <summary>
        /// 设置开关状态
        /// </summary>
        /// <param name="status"></param>
        public bool SetPluginStatus(string status)
        {
            LogHelper.WriteLog(string.Format("SR Call Back Proto ... {0}", status));
            // The bool result tells the host whether LoadSetting recognised and applied the
            // message.
            return LoadSetting(status);
        }

        /// <summary>
        /// 插件dispose接口
        /// </summary>
        public bool DisposePlugin()
        {
            return true;
        }

        /// <summary>
        /// 获取当前controll
        /// </summary>
        public UIElement GetCurrentControl()
        {
            return this;
        }

        public int GetMessageModule()
        {
            return 2001;
        }

        public int Preload()
        {
            return 0;
        }
    }
}
