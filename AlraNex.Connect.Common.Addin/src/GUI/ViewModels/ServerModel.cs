/*
 * Wraps one server setting for display in a view. Id and Alias read straight through to the
 * wrapped setting, while IsDefault is a flag held only in this model. Because Id and Alias have no
 * setters, NotifyUpdates must be called after the wrapped setting changes so that bound views
 * refresh.
 */
using AlraNex.Connect.Common.Settings;
using Newtonsoft.Json;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels
{
    public class ServerModel<TServerSetting> : ViewModelBase where TServerSetting : class, IServerSetting, new()
    {
        private TServerSetting _serverSetting;
        private bool _isDefault;

        public ServerModel(TServerSetting serverSetting)
        {
            _serverSetting = serverSetting;
        }

        public string Id
        {
            get { return this._serverSetting.Id; }
        }

        public string Alias
        {
            get { return this._serverSetting.Alias; }
        }

        public TServerSetting Setting
        {
            get { return _serverSetting; }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
            set { SetProperty(ref _isDefault, value); }
        }

        public TServerSetting CloneServerSetting()
        {
            // Makes a deep copy through a JSON round trip, so edits to the copy leave the wrapped
            // setting untouched; only members that Json.NET serializes carry over.
            return JsonConvert.DeserializeObject<TServerSetting>(JsonConvert.SerializeObject(_serverSetting));
        }

        public void NotifyUpdates()
        {
            this.UpdatePropertyChanged(nameof(Id));
            this.UpdatePropertyChanged(nameof(Alias));
            this.UpdatePropertyChanged(nameof(IsDefault));
        }
    }
}
