namespace UISuperResolution.ViewModels
{
    /// <summary>
    /// 超解像的状态，模块的回复以数字放在 SR_Mode 中
    /// </summary>
    public enum SRStatus
    {
        Ok,
        Power,
        CPUThermal,
        VideoSoft,
        ITSMode
    }
}
