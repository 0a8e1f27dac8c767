/*
 * Checks that module replies in the messenger's JSON form deserialize into SRArgs, and that
 * SRModel reports Status changes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PluginAPI.Messenger.Data;
using UISuperResolution.ViewModels;
using Xunit;

namespace UISuperResolution.Tests
{
    public class SRTests
    {
        [Fact]
        public void ModuleRepliesDeserializeAsLoadSettingReadsThem()
        {
            // The test expects the lowercase command string to map to the Get_SR_Mode member.
            var mode = JsonConvert.DeserializeObject<SRArgs>("{\"Cmd\":\"get_sr_mode\",\"SR_Mode\":1}");
            Assert.Equal(CmdType.Get_SR_Mode, mode.Cmd);
            Assert.Equal(1, (int)mode.SR_Mode);

            // SR_Mode 2 gives the third member, CPUThermal, because SRStatus counts up from Ok =
            // 0.
            var open = JsonConvert.DeserializeObject<SRArgs>("{\"Cmd\":\"sropen_scenario_auto\",\"SR_Mode\":2}");
            Assert.Equal(CmdType.Sropen_Scenario_Auto, open.Cmd);
            Assert.Equal(SRStatus.CPUThermal, open.SR_Mode);
        }

        [Fact]
        public void SettingStatusRaisesPropertyChanged()
        {
            var model = new SRModel();
            var changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            model.Status = true;

            // A single set must give exactly one notification, named Status.
            Assert.Equal(new[] { "Status" }, changed);
        }
    }
}
