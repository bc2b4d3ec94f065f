using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelteBex.Components.EAAddinFramework.Addin.Menu
{
    /// <summary>
    /// An entry of the add-in's menu. Creating it registers it under its parent; the name "-" makes a separator and an entry with
    /// children a submenu. Entries are ordered by <see cref="ItemIndex"/>.
    /// </summary>
    public class EAMenuItem
    {
        private readonly List<EAMenuItem> _items = new();

        internal EAMenuItem()
        {
        }

        public EAMenuItem(EAAddinBase parent, string name, MenuLocation location)
            : this(parent.Menu, name, location)
        {
        }

        public EAMenuItem(EAMenuItem parent, string name, MenuLocation location)
        {
            Name = name;
            lock (parent._items)
            {
                parent._items.Add(this);
            }
        }

        public event EventHandler<MenuClickEventArgs> Click;

        /// <summary>Raised on a thread-pool thread; EA's call returns without waiting for it.</summary>
        public event EventHandler<MenuClickEventArgs> ClickAsync;

        public event EventHandler<PluginMenuStateEventArgs> GetMenuState;

        public string Name { get; }

        public string ItemIndex { get; set; } = string.Empty;

        /// <summary>Whether the last state asked for was enabled.</summary>
        public bool IsEnabled { get; private set; } = true;

        internal List<EAMenuItem> Items
        {
            get
            {
                lock (_items)
                {
                    return _items.OrderBy(i => i.ItemIndex, StringComparer.Ordinal).ToList();
                }
            }
        }

        /// <summary>The name EA shows: a submenu's starts with "-".</summary>
        internal string EaName => Name != "-" && Items.Count > 0 ? "-" + Name : Name;

        /// <summary>The entry below this one that EA names so.</summary>
        internal EAMenuItem Find(string eaName) =>
            Items.Select(i => i.EaName == eaName ? i : i.Find(eaName)).FirstOrDefault(i => i != null);

        internal MenuStates RaiseGetMenuState(MenuInfo info)
        {
            var args = new PluginMenuStateEventArgs(info);
            GetMenuState?.Invoke(this, args);
            IsEnabled = args.State.HasFlag(MenuStates.Enabled);
            return args.State;
        }

        internal void RaiseClick(MenuInfo info)
        {
            var args = new MenuClickEventArgs(info);
            Click?.Invoke(this, args);
            var clickAsync = ClickAsync;
            if (clickAsync != null)
            {
                _ = Task.Run(() => clickAsync(this, args));
            }
        }
    }
}
