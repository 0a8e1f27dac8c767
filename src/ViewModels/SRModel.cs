/*
 * Bindable state of the super-resolution switch: Status and StartFailed raise PropertyChanged on
 * every set, even when the value is unchanged.
 */
using System.ComponentModel;

namespace UISuperResolution.ViewModels
{
    /// <summary>
    /// 超解像开关的绑定模型
    /// </summary>
    public class SRModel : INotifyPropertyChanged
    {
        private bool _status;
        private bool _startFailed;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 开关状态
        /// </summary>
        public bool Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// 是否无法启动
        /// </summary>
        public bool StartFailed
        {
            get { return _startFailed; }
            set
            {
                _startFailed = value;
                OnPropertyChanged(nameof(StartFailed));
            }
        }

        /// <summary>
        /// A plain auto-property, so changing it raises no notification and bindings to it won't
        /// refresh.
        /// </summary>
        public SRStatus Error { get; set; }

        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
