using System;

namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    /// <summary>
    /// Diagnostic event.
    /// </summary>
    public sealed class DiagnosticEvent
    {
        /// <summary>
        /// Delimiter between the items of a list
        /// </summary>
        private readonly static char[] _DelimiterItems;
        /// <summary>
        /// Delimiter between number and text of an item
        /// </summary>
        private readonly static char[] _DelimiterNameValue;
        /// <summary>
        /// The empty <see cref="DiagnosticEvent"/>
        /// </summary>
        public static DiagnosticEvent Empty;
        /// <summary>
        /// Event number
        /// </summary>
        public readonly uint EventNumber;
        /// <summary>
        /// The text
        /// </summary>
        public readonly string Text;
        #region parse

        /// <summary>
        /// Parses the list text into diagnostic events.
        /// </summary>
        /// <param name="text">The text.</param>
        public static DiagnosticEvent[] FromText(string text)
        {
            if (text == null)
            {
                throw new ArgumentException("Expected text not null");
            }
            DiagnosticEvent[] arrayOfDiagnosticEvents;
            string[] items = text.Split(_DelimiterItems);
            // An empty string gives no events, whereas Split would have produced one empty item.
            if (text == string.Empty)
            {
                arrayOfDiagnosticEvents = new DiagnosticEvent[0];
            }
            else
            {
                arrayOfDiagnosticEvents = new DiagnosticEvent[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    // Each item must be "number=text", and the text may itself hold '='. A missing
                    // '=' makes strings[1] throw, and a non-numeric number makes Convert throw.
                    string[] strings = items[i].Split(_DelimiterNameValue, 2);
                    uint eventNumber = Convert.ToUInt32(strings[0]);
                    string eventText = strings[1];
                    arrayOfDiagnosticEvents[i] = new DiagnosticEvent(eventNumber, eventText);
                }
            }
            return arrayOfDiagnosticEvents;
        }
        #endregion
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticEvent" /> class.
        /// </summary>
        /// <param name="eventNumber">The event number</param>
        /// <param name="text">The event text</param>
        public DiagnosticEvent(uint eventNumber, string text)
        {
            EventNumber = eventNumber;
            Text = text;
        }
        #endregion
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Text;
        }

        static DiagnosticEvent()
        {
            // uint.MaxValue marks Empty, so it cannot be confused with a real event number.
            DiagnosticEvent.Empty = new DiagnosticEvent(uint.MaxValue, string.Empty);
            _DelimiterItems = new[] { '|' };
            _DelimiterNameValue = new[] { '=' };
        }
    }

}
