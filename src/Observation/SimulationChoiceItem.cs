/*
 * Turns a choice list into immutable value and label pairs, either from delimited text or from a
 * two-column array; ToString returns the label, which WinForms list controls display by default.
 */
using System;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
    public sealed class SimulationChoiceItem
    {
        #region static stuff

        private static readonly char[] _DelimiterItems = new char[1]{'|'};
        private static readonly char[] _DelimiterNameValue = new char[1]{'='}; 
        #endregion

        #region public data
        public readonly byte Value;
        public readonly string Label;
        #endregion

        #region static functions

        /// <summary>
        /// Items are separated by '|' and each is value=label, e.g. "0=Off|1=On" gives Value 0 with
        /// "Off" and Value 1 with "On". Null text gives null; empty text, an item without '=', or a
        /// value outside 0 to 255 throws; text after a second '=' in one item is dropped.
        /// </summary>
        public  static SimulationChoiceItem[] FromText(string text)
        {
            SimulationChoiceItem[] rslt = null;
            if (text != null)
            {
                string[] items = text.Split(_DelimiterItems);
                rslt = new SimulationChoiceItem[items.Length];

                for (int i= 0 ; i < items.Length ; i++)
                {
                    string[] nameValue = items[i].Split(_DelimiterNameValue);
                    byte value = Convert.ToByte(nameValue[0]);
                    string name = nameValue[1];

                    rslt[i] = new SimulationChoiceItem(value, name);
                }

            }
            return rslt;
        }

        /// <summary>
        /// Expects a two-dimensional array with one row per item, the value in column 0 and the
        /// label in column 1, indexed from 0. A non-string label becomes null, a null value becomes
        /// 0, and a value outside 0 to 255 throws.
        /// </summary>
        public  static SimulationChoiceItem[] FromArray(Array entries)
        {

            SimulationChoiceItem[] rslt =  new SimulationChoiceItem[entries.GetLength(0)];

            for (int i= 0 ; i < rslt.Length ; i++)
            {
                string label = entries.GetValue(i,1) as string;
                object val   = entries.GetValue(i,0);
                byte value = Convert.ToByte(val);
                rslt[i] = new SimulationChoiceItem(value, label);
            }
            return rslt; 
        }
        #endregion
        public SimulationChoiceItem(byte value, string label)
        {
            this.Value = value;
            this.Label = label; 
        }
        public override string ToString()
        {
            return Label; 
        }
    }
}
