namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    /// <summary>
    /// Dictionary Names - имена в словаре
    /// </summary>
    public sealed class DDNames
    {
        /// <summary>
        /// Префиус блоков ресурсов
        /// </summary>
        public readonly static string S_BlockPrefix = "__RESOURCE_BLOCK_2.0.";

        #region parameters

        /// <summary>
        /// Глобальные параметры
        /// </summary>
        public struct GlobalParam
        {
            /// <summary>
            /// Defaults instance.
            /// </summary>
            public static readonly GlobalParam Default;
            /// <summary>
            /// Имя ППЗУ
            /// </summary>
            public readonly string HardwareLock;
            /// <summary>
            /// Инициализирует структуру <see cref="GlobalParam"/>.
            /// </summary>
            /// <param name="Lock">The lock.</param>
            public GlobalParam(string Lock)
            {
                HardwareLock = Lock;
            }
        }
        /// <summary>
        /// DS-89 функция разработчика.
        /// Управляет состоянием events.
        /// </summary>
        public struct DS89
        {
            /// <summary>
            /// Defaults instance.
            /// </summary>
            public static readonly DS89 Default;
            /// <summary>
            /// Отрисовка значений в кнопках предупреждений по форме битов. Режим симуляции.
            /// </summary>
            public readonly string DiagnosticSimulateValue;
            /// <summary>
            /// Отрисовка значений в кнопках предупреждений по форме битов. Режим линейный.
            /// </summary>
            public readonly string DiagnosticValue;
            /// <summary>
            /// Переключатель режимов.
            /// </summary>
            public readonly string Enable;
            /// <summary>
            /// Инициализирует структуру <see cref="DS89"/>.
            /// </summary>
            /// <param name="diagnosticSimulateValue">Симуляция значений диагностики.</param>
            /// <param name="diagnosticValue">Линейная симуляция значений диагностики.</param>
            /// <param name="enable">Флаг выбора режима.</param>
            public DS89(string diagnosticSimulateValue, string diagnosticValue, string enable)
            {
                DiagnosticSimulateValue = diagnosticSimulateValue;
                DiagnosticValue = diagnosticValue;
                Enable = enable;
            }
        }
        #endregion  
    }
}
