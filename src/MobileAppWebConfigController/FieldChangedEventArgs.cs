/*
 * Event data carrying a field number and its new integer value, both fixed by the constructor and
 * exposed read-only.
 */
using System;

namespace MobileAppWebConfigController
{
    public class FieldChangedEventArgs : EventArgs
    {
        private int _field;
        private int _value;

        public int Field
        {
            get
            {
                return _field;
            }
        }

        public int Value
        {
            get
            {
                return _value;
            }
        }

        public FieldChangedEventArgs(int field, int value)
        {
            _field = field;
            _value = value;
        }
    }
}
