/*
 * Keeps the memo's current paint mode as an enum and exposes it as a string for binding, parsing
 * set strings back case-insensitively.
 */
using System;

using System.ComponentModel;

namespace FenteBex
{
    public sealed class MemoToolModel : INotifyPropertyChanged
    {
        
        public event PropertyChangedEventHandler PropertyChanged;

        public enum PaintMode
        {
            WriteBlack,
            WriteRed,
            Erase
        }

        public PaintMode SelectedPaintMode { get; set; }

        private string _selectedPaintModeString = Enum.GetName(typeof(PaintMode), PaintMode.WriteBlack);
        public string SelectedPaintModeString
        {
            get
            {
                // The string is rebuilt from SelectedPaintMode on every read, so setting the enum
                // directly shows up here but raises no PropertyChanged.
                _selectedPaintModeString = Enum.GetName(typeof(PaintMode), SelectedPaintMode);
                return _selectedPaintModeString;
            }   
            set {
                // A name not in PaintMode, such as "Blue", makes the parse below throw. The mode
                // stays unchanged and no notification is raised.
                _selectedPaintModeString = value;

                // コンボ選択をENUMに反映する
                SelectedPaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), value, true);

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SelectedPaintModeString"));
            }
        }
    }

}
