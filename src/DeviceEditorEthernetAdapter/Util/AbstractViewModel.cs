using PELTELOR.ElreVia.DeviceObject;
using System;
using System.ComponentModel;
using System.Linq;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
    /// <summary>
    /// Abstract view model that provides properties and events to track data in and out of a device. 
    /// The to be tracked data needs to be defined in the derived class to implement tracking in more details.
    /// </summary>
    public abstract class AbstractViewModel : INotifyPropertyChanged, IParameterDataModel
    {

        /// <summary>
        /// Contains events on alteration of data
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Toggle if events are fired when data is changed.
        /// </summary>
        public bool EnableEvents { get { return _bEnableEvents; } set { _bEnableEvents = value; } }
        /// <summary>
        /// Events fire from construction onward until switched off.
        /// </summary>
        private bool _bEnableEvents = true;

        /// <summary>
        /// Load data from a device into the view model. To be defined in derived view model to customise loading.
        /// </summary>
        public abstract void LoadData(IConnector con);

        /// <summary>
        /// Save data from the view model into the device. To be defined in derived view model to customise saving.
        /// </summary>
        public abstract void SaveData(IConnector con);

        /// <summary>
        /// Fire an event for a data change. 
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            // The event field is null while nobody is subscribed. When EnableEvents is false,
            // every notification is dropped rather than queued, so bound controls are not told of
            // changes made meanwhile.
            if (PropertyChanged != null && EnableEvents)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Checks if model needs to be reloaded (considering all changes done so far where the apply button may not be pressed). 
        /// To be defined in derived view model to customise checking.
        /// </summary>
        public virtual bool CheckReload(object sender, ParameterChangedEventArgs e)
        {
            // By default every parameter change asks for a reload; derived models override this to
            // reload only when a change affects their own data.
            return true;
        }
    }
}
