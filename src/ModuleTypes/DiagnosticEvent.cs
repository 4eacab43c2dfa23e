using System;

namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    /// <summary>
    /// Диагностическое событие.
    /// </summary>
    public sealed class DiagnosticEvent
    {
        /// <summary>
        /// Части сообщения - разделитель
        /// </summary>
        private readonly static char[] _DelimiterItems;
        /// <summary>
        /// Толкование частей значения - разделитель
        /// </summary>
        private readonly static char[] _DelimiterNameValue;
        /// <summary>
        /// Пустая секция<see cref="DiagnosticEvent"/>
        /// </summary>
        public static DiagnosticEvent Empty;
        /// <summary>
        /// Номер события
        /// </summary>
        public readonly uint EventNumber;
        /// <summary>
        /// The text
        /// </summary>
        public readonly string Text;
        #region parse

        /// <summary>
        /// Парсит текст value для получения диагностических сообщений.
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
        /// Инициализирует новый экземпляр класса <see cref="DiagnosticEvent" />.
        /// </summary>
        /// <param name="eventNumber">Номер события</param>
        /// <param name="text">Текст события</param>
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
