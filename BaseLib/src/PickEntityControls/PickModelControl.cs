/*
 * Base for a text box plus pick and clear buttons bound to one model entity. Subclasses supply the
 * pick dialog and the asynchronous text for an entity. Every change of selection, whether from the
 * property, the pick button or the clear button, goes through SetSelectedEntityInternal. That
 * method stores the entity, awaits its display text, updates the validation and edit state, and
 * then raises ItemSelectionChanged and PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using BaseLib.EntityDialogs;
using ModelLayer;

namespace BaseLib.PickEntityControls
{
    [DefaultEvent("ItemSelectionChanged")]
    public abstract class PickModelControl<EntityType> : PickEntityControl, INotifyPropertyChanged
        where EntityType : Model
    {
        #region Methods (2)

        public abstract bool ShowPickDialog(ref EntityType selectedItem);
        public abstract ValueTask<string> EntityToDisplay(EntityType entity);

        #endregion


        #region Properties (1)

        [Browsable(false), DefaultValue(null)]
        public EntityType SelectedItem
        {
            get { return _selectedItem; }
            set { 
                SetSelectedEntityInternal(value); 
                }
            }
        #endregion

        public event EventHandler ItemSelectionChanged;

        /// <summary>
        /// Passes null instead of EventArgs.Empty, so handlers must not rely on the arguments.
        /// </summary>
        protected void RiseItemSelectionChanged()
        {
            if (ItemSelectionChanged != null)
            {
                ItemSelectionChanged(this, null);
            }
        }
        #region Fields (1)

        private EntityType _selectedItem;
        private int _selectionVersion;

        #endregion Fields

        /// <summary>
        /// As an async void method, it returns to the caller at the first await. SelectedItem is
        /// updated at once, while the display text and events follow later. A version counter
        /// discards stale completions: if entity A (version 1) is still waiting when entity B
        /// (version 2) is set, A's continuation sees 1 ≠ 2 and exits, so A's text and events never
        /// appear.
        /// </summary>
        private async void SetSelectedEntityInternal(EntityType entity)
        {
            _selectedItem = entity;
            var version = ++_selectionVersion;
            if (entity != null)
            {
                var displayName = await EntityToDisplay(entity);
                if (version != _selectionVersion)
                {
                    return;
                }
                DisplayText = displayName;
                SetValidationStatus(true);
            }
            else
            {
                // Clearing needs no await, so it updates the text, the status and the events at
                // once.
                DisplayText = string.Empty;
                SetValidationStatus(false);
            }
            UpdateEditStatus();
            RiseItemSelectionChanged();
            RiseSelectedItemChanged();
        }

        public PickModelControl()
            : base()
        {
            PickButton.Click += PickButton_Click;
            ClearButton.Click += ClearButton_Click;
        }

        void ClearButton_Click(object sender, EventArgs e)
        {
            SetSelectedEntityInternal(default(EntityType));
        }

        private void RiseSelectedItemChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(SelectedItem)));
            }
        }

        /// <summary>
        /// The current selection goes into the dialog by reference. It is applied only when the
        /// dialog returns true, after MsgOnNullEntity has been given the picked value.
        /// </summary>
        void PickButton_Click(object sender, EventArgs e)
        {
            var selectedItem = SelectedItem;
            if (ShowPickDialog(ref selectedItem))
            {
                EntityDialogHelper.MsgOnNullEntity(selectedItem);
                SetSelectedEntityInternal(selectedItem);
            }
        }

        protected override void UpdateEditStatus()
        {
            // Manual typing is allowed only when the subclass permits it and no entity is
            // selected.
            textBoxDisplayName.ReadOnly = !AllowManualEdit ||SelectedItem != null;
            SetValidationBackColor();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
