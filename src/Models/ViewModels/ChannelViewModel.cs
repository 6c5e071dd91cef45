/*
 * Holds binding state for two recording channels, each with an id, a name, a selected flag and an
 * enabled flag. Every setter stores its value and then raises PropertyChanged with the property's
 * name, so data-bound controls refresh. Both channels start selected, while the enabled flags keep
 * their default of false.
 */
using System.ComponentModel;

namespace IXVEVAN.Models.ViewModels
{
    /// <summary>
    /// 记录数据通道
    /// </summary>
    public class ChannelViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each property is backed by a private field. The event is raised only from the setter, so
        /// assigning the field directly updates nothing in the view.
        /// </summary>
        private int _id1;
        /// <summary>
        /// 通道号
        /// </summary>
        public int Id1
        {
            get
            {
                return _id1;
            }
            set
            {
                // The event is raised on every assignment, even when the new value equals the old
                // one.
                _id1 = value;
                // The null check skips raising the event when nothing is subscribed, which avoids
                // a NullReferenceException.
                if (PropertyChanged != null)
                {
                    // The name passed must match the property name exactly, or bindings on Id1
                    // will not refresh.
                    PropertyChanged(this, new PropertyChangedEventArgs("Id1"));
                }
            }
        }
        private string _name1;
        /// <summary>
        /// 通道名字
        /// </summary>
        public string Name1
        {
            get
            {
                return _name1;
            }
            set
            {
                _name1 = value;
                if (PropertyChanged != null)
                {
                    // The name string must be changed together with the property name if the
                    // property is renamed.
                    PropertyChanged(this, new PropertyChangedEventArgs("Name1"));
                }
            }
        }
        private bool _isSelected1;
        /// <summary>
        /// 是否选择
        /// </summary>
        public bool IsSelected1
        {
            get
            {
                return _isSelected1;
            }
            set
            {
                _isSelected1 = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsSelected1"));
                }
            }
        }
        private bool _isEnabled1;
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnabled1
        {
            get
            {
                return _isEnabled1;
            }
            set
            {
                _isEnabled1 = value;
                // Enabled starts false, so the channel stays unavailable until a caller sets this
                // property.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsEnabled1"));
                }
            }
        }
        /// <summary>
        /// The second channel repeats the first channel's four properties, with names ending in 2.
        /// </summary>
        private int _id2;
        /// <summary>
        /// 通道号
        /// </summary> 
        public int Id2
        {
            get
            {
                return _id2;
            }
            set
            {
                _id2 = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Id2"));
                }
            }
        }
        private string _name2;
        /// <summary>
        /// 通道名字
        /// </summary>
        public string Name2
        {
            get
            {
                return _name2;
            }
            set
            {
                _name2 = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Name2"));
                }
            }
        }
        private bool _isSelected2;
        /// <summary>
        /// 是否选择
        /// </summary>
        public bool IsSelected2
        {
            get
            {
                return _isSelected2;
            }
            set
            {
                _isSelected2 = value;
                // Raises the event under "IsSelected2", matching this property.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsSelected2"));
                }
            }
        }
        private bool _isEnabled2;
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnabled2
        {
            get
            {
                return _isEnabled2;
            }
            set
            {
                _isEnabled2 = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsEnabled2"));
                }
            }
        }

        /// <summary>
        /// Raised synchronously on the thread that sets the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public ChannelViewModel()
        {
            // Assigning through the properties raises no event here, because no handler can be
            // attached while the constructor runs.
            IsSelected1 = true;
            IsSelected2 = true;
        }
    }
}
