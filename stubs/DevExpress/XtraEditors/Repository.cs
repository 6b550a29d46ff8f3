// Stand-in for DevExpress (DevExpress.XtraEditors.Repository and .Controls), which no package
// registry serves. A repository item holds an editor's settings and makes the Windows Forms editor
// control that a BarEditItem hosts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Flat, Office2003 }

    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Combo) { }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        internal ButtonPredefines Kind { get; private set; }
    }

    public class EditorButtonCollection
    {
        private readonly List<EditorButton> _buttons = new List<EditorButton>();

        public void AddRange(EditorButton[] buttons)
        {
            _buttons.AddRange(buttons);
        }
    }

    /// <summary>The items of a combo box editor; its editors reload them after each change.</summary>
    public class ComboBoxItemCollection
    {
        private readonly List<object> _items = new List<object>();
        private readonly Action _changed;
        private int _updateCount;

        internal ComboBoxItemCollection(Action changed)
        {
            _changed = changed;
        }

        public int Add(object item)
        {
            _items.Add(item);
            if (_updateCount == 0)
                _changed();
            return _items.Count - 1;
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0)
                _changed();
        }

        internal object[] ToArray()
        {
            return _items.ToArray();
        }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ChangingEventArgs : EventArgs
    {
        public ChangingEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; private set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public enum ScrollThumbStyle { ArrowDownRight }

    public enum ExportMode { DisplayText }

    public class RepositoryItemCollection
    {
        private readonly List<RepositoryItem> _items = new List<RepositoryItem>();

        public void AddRange(RepositoryItem[] items)
        {
            _items.AddRange(items);
        }
    }

    public class RepositoryItem : Component, ISupportInitialize
    {
        public RepositoryItem()
        {
            Buttons = new EditorButtonCollection();
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
        }

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public EditorButtonCollection Buttons { get; private set; }
        public FormatInfo DisplayFormat { get; private set; }
        public FormatInfo EditFormat { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        internal virtual Control CreateEditor()
        {
            return new TextBox();
        }

        internal virtual object GetEditorValue(Control editor)
        {
            return editor.Text;
        }

        internal virtual void SetEditorValue(Control editor, object value)
        {
            editor.Text = value == null ? string.Empty : value.ToString();
        }

        internal virtual void HookEditorChanged(Control editor, EventHandler changed)
        {
            editor.TextChanged += changed;
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private readonly List<ComboBoxEdit> _editors = new List<ComboBoxEdit>();

        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection(ReloadEditors);
        }

        public event EventHandler SelectedValueChanged;

        public ComboBoxItemCollection Items { get; private set; }
        public bool AutoComplete { get; set; } = true;

        internal override Control CreateEditor()
        {
            ComboBoxEdit editor = NewEditor();
            _editors.Add(editor);
            Load(editor);
            editor.SelectedIndexChanged += delegate { SelectedValueChanged?.Invoke(editor, EventArgs.Empty); };
            return editor;
        }

        internal virtual ComboBoxEdit NewEditor()
        {
            return new ComboBoxEdit();
        }

        internal virtual void Load(ComboBoxEdit editor)
        {
            object value = editor.EditValue;
            editor.Items.Clear();
            editor.Items.AddRange(Items.ToArray());
            editor.AutoCompleteMode = AutoComplete ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None;
            editor.AutoCompleteSource = AutoComplete ? AutoCompleteSource.ListItems : AutoCompleteSource.None;
            editor.EditValue = value;
        }

        private void ReloadEditors()
        {
            foreach (ComboBoxEdit editor in _editors)
                Load(editor);
        }

        internal override object GetEditorValue(Control editor)
        {
            return ((ComboBoxEdit)editor).EditValue;
        }

        internal override void SetEditorValue(Control editor, object value)
        {
            ((ComboBoxEdit)editor).EditValue = value;
        }

        internal override void HookEditorChanged(Control editor, EventHandler changed)
        {
            ((ComboBoxEdit)editor).SelectedIndexChanged += changed;
            editor.Leave += changed;
        }
    }

    /// <summary>The settings of a FontEdit; a bar editor made from it lists the installed fonts.</summary>
    public class RepositoryItemFontEdit : RepositoryItemComboBox
    {
        internal override ComboBoxEdit NewEditor()
        {
            return new FontEdit();
        }

        internal override void Load(ComboBoxEdit editor)
        {
        }
    }

    /// <summary>A number editor with up and down buttons; EditValueChanging tells of each new value.</summary>
    public class RepositoryItemSpinEdit : RepositoryItem
    {
        private decimal _minValue, _maxValue = 100;
        private readonly List<NumericUpDown> _editors = new List<NumericUpDown>();

        public event ChangingEventHandler EditValueChanging;

        public decimal MinValue { get { return _minValue; } set { _minValue = value; ApplyRange(); } }
        public decimal MaxValue { get { return _maxValue; } set { _maxValue = value; ApplyRange(); } }

        private void ApplyRange()
        {
            foreach (NumericUpDown editor in _editors)
            {
                editor.Minimum = Math.Min(_minValue, _maxValue);
                editor.Maximum = Math.Max(_minValue, _maxValue);
            }
        }

        internal override Control CreateEditor()
        {
            NumericUpDown editor = new NumericUpDown();
            _editors.Add(editor);
            ApplyRange();
            editor.ValueChanged += delegate { EditValueChanging?.Invoke(editor, new ChangingEventArgs(editor.Value)); };
            return editor;
        }

        internal override object GetEditorValue(Control editor)
        {
            return ((NumericUpDown)editor).Value;
        }

        internal override void SetEditorValue(Control editor, object value)
        {
            NumericUpDown spin = (NumericUpDown)editor;
            if (value != null)
                spin.Value = Math.Max(spin.Minimum, Math.Min(spin.Maximum, Convert.ToDecimal(value)));
        }

        internal override void HookEditorChanged(Control editor, EventHandler changed)
        {
            ((NumericUpDown)editor).ValueChanged += changed;
        }
    }

    /// <summary>A color editor: a button showing the color that opens a color dialog.</summary>
    public class RepositoryItemColorEdit : RepositoryItem
    {
        internal override Control CreateEditor()
        {
            Button editor = new Button { FlatStyle = FlatStyle.Flat, BackColor = Color.Black };
            editor.Click += delegate
            {
                using (ColorDialog dialog = new ColorDialog { Color = editor.BackColor })
                {
                    if (dialog.ShowDialog(editor.FindForm()) == DialogResult.OK)
                        editor.BackColor = dialog.Color;
                }
            };
            return editor;
        }

        internal override object GetEditorValue(Control editor)
        {
            return editor.BackColor;
        }

        internal override void SetEditorValue(Control editor, object value)
        {
            if (value is Color)
                editor.BackColor = (Color)value;
        }

        internal override void HookEditorChanged(Control editor, EventHandler changed)
        {
            editor.BackColorChanged += changed;
        }
    }

    /// <summary>A track bar editor; ValueChanged is raised with the ZoomTrackBarControl as sender.</summary>
    public class RepositoryItemZoomTrackBar : RepositoryItem
    {
        private int _minimum, _maximum = 10;
        private readonly List<ZoomTrackBarControl> _editors = new List<ZoomTrackBarControl>();

        public event EventHandler ValueChanged;

        public int Minimum { get { return _minimum; } set { _minimum = value; ApplyRange(); } }
        public int Maximum { get { return _maximum; } set { _maximum = value; ApplyRange(); } }
        public int Middle { get; set; }
        public ScrollThumbStyle ScrollThumbStyle { get; set; }
        public ExportMode ExportMode { get; set; }

        private void ApplyRange()
        {
            foreach (ZoomTrackBarControl editor in _editors)
            {
                editor.Minimum = _minimum;
                editor.Maximum = Math.Max(_minimum, _maximum);
            }
        }

        internal override Control CreateEditor()
        {
            ZoomTrackBarControl editor = new ZoomTrackBarControl();
            _editors.Add(editor);
            ApplyRange();
            editor.ValueChanged += delegate { ValueChanged?.Invoke(editor, EventArgs.Empty); };
            return editor;
        }

        internal override object GetEditorValue(Control editor)
        {
            return ((ZoomTrackBarControl)editor).Value;
        }

        internal override void SetEditorValue(Control editor, object value)
        {
            ZoomTrackBarControl trackBar = (ZoomTrackBarControl)editor;
            if (value != null)
                trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, Convert.ToInt32(value)));
        }

        internal override void HookEditorChanged(Control editor, EventHandler changed)
        {
            ((ZoomTrackBarControl)editor).ValueChanged += changed;
        }
    }

    /// <summary>The range of a ProgressBarControl.</summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        private readonly ProgressBar _owner;

        internal RepositoryItemProgressBar(ProgressBar owner)
        {
            _owner = owner;
        }

        public int Maximum { get { return _owner.Maximum; } set { _owner.Maximum = value; } }
        public int Minimum { get { return _owner.Minimum; } set { _owner.Minimum = value; } }
    }
}
