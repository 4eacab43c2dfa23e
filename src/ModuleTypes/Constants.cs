using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    /// <summary>
    /// Constant values and the methods that load resources
    /// </summary>
    sealed internal class Constants
    {
        #region fields
        /// <summary>
        /// Dirty icon
        /// </summary>
        public readonly static Image DirtyIcon;
        /// <summary>
        /// Number of alarm categories
        /// </summary>
        public readonly static int AlarmCategoriesCount;
        /// <summary>
        /// The alarm categories
        /// </summary>
        public readonly static Array AlarmCategories;
        /// <summary>
        /// The value of each single bit of a 32-bit value.
        /// </summary>
        public readonly static uint[] Uint32ValuesForSingleBits;
        /// <summary>
        /// Suffixes of the categories
        /// </summary>
        private readonly static string[] _CategorySuffix;
        /// <summary>
        /// Width of the diagnostic event column
        /// </summary>
        public readonly static int ColumnDiagnosticEventWidth;
        /// <summary>
        /// Height of a separator
        /// </summary>
        public readonly static int SeparatorHeight;
        /// <summary>
        /// Width of a separator
        /// </summary>
        public readonly static int SeparatorWidth;
        /// <summary>
        /// Width of the background
        /// </summary>
        public readonly static int WidthOfBackground;
        /// <summary>
        /// Size of the header columns
        /// </summary>
        public readonly static Size HeaderColumnSize;
        /// <summary>
        /// Width of the bit number
        /// </summary>
        public readonly static int WidthOfBitNumber;
        /// <summary>
        /// Width of the bit number with its separator
        /// </summary>
        public readonly static int WidthOfBitNumberWithSeparator;
        /// <summary>
        /// Width of the dirty column
        /// </summary>
        public readonly static int DirtyColumnWidth;
        /// <summary>
        /// Size of the cells
        /// </summary>
        public readonly static Size CellSize;
        /// <summary>
        /// Size of the check boxes
        /// </summary>
        public readonly static Size CheckBoxSize;
        /// <summary>
        /// Bounds of the main control
        /// </summary>
        public readonly static Rectangle MainControlBounds;
        /// <summary>
        /// Size of a page
        /// </summary>
        public readonly static Size PageSize;
        #endregion

        #region ctor
        /// <summary>
        /// Initializes the static fields: categories, bits, suffixes, sizes and the dirty icon.
        /// </summary>
        static Constants()
        {
            AlarmCategories = Enum.GetValues(typeof(AlarmCategory));
            AlarmCategoriesCount = AlarmCategories.Length;
            Uint32ValuesForSingleBits = new uint[32];
            for (int i = 0; i < Uint32ValuesForSingleBits.Length; i++)
            {
                Uint32ValuesForSingleBits[i] = 1u << i;
            }
            // Indexed by AlarmCategory; the names FDAlarmMatrix and the FD_{0}_* tooltips use.
            _CategorySuffix = new[] { "FAIL", "CHECK", "OFFSPEC", "MAINT" };
            // Cells and header columns are 112 wide, so a priority box shows its value beside its
            // 54-pixel caption; the page holds the event column, four cells and the dirty column.
            DirtyColumnWidth = 32;
            SeparatorWidth = 2;
            SeparatorHeight = 4;
            CellSize = new Size(112, 20);
            CheckBoxSize = new Size(16, 20);
            WidthOfBackground = 112;
            HeaderColumnSize = new Size(112, 144);
            WidthOfBitNumber = 32;
            WidthOfBitNumberWithSeparator = 40;
            PageSize = new Size(768, 518);
            ColumnDiagnosticEventWidth = 288;
            MainControlBounds = new Rectangle(0, 0, 776, 584);
            DirtyIcon = ExtractImage("Resources.dirty.gif");
        }
        #endregion

        #region methods
        /// <summary>
        /// Gets the suffix.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns></returns>
        public static string GetSuffix(AlarmCategory category)
        {
            // category is used directly as an array index, so it must be within the suffix array's
            // bounds.
            return _CategorySuffix[(int)category];
        }
        /// <summary>
        /// Loads an image from the resources of the FF912Control or FF912Editor assembly.
        /// </summary>
        /// <param name="relativeLocation">The relative location.</param>
        /// <returns></returns>
        public static Image ExtractImage(string relativeLocation)
        {
            Stream stream = ExtractResourceStream(relativeLocation);
            // GDI+ needs the stream to stay open for the Bitmap's lifetime, so it is not disposed
            // here.
            return new Bitmap(stream);
        }

        /// <summary>
        /// Extracts the icon.
        /// </summary>
        /// <param name="relativeLocation">The relative location.</param>
        /// <returns></returns>
        public static Icon ExtractIcon(string relativeLocation)
        {
            // The icon reads the whole stream when it is built, so the stream can be closed.
            using (Stream stream = ExtractResourceStream(relativeLocation))
            {
                return new Icon(stream);
            }
        }
        /// <summary>
        /// Opens a resource stream. Throws if neither the FF912Control nor the FF912Editor name finds the resource.
        /// </summary>
        /// <param name="relativeLocation">The relative location.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">Could not load find from embedded resource for {0}.ToFormat(image)</exception>
        private static Stream ExtractResourceStream(string relativeLocation)
        {
            #region find
            Stream stream = null;
            string[] assemblies;
            string assembly;
            string name;
            // Resource names are tried with each prefix in order; the first one found wins. Both
            // are looked up in the executing assembly only.
            assemblies = new[] { "FF912Control", "FF912Editor" };
            foreach (var current in assemblies)
            {
                assembly = current;
                // Example: "Resources.FMCS_check.gif" is looked up as
                // "FF912Control.Resources.FMCS_check.gif".
                name = string.Format("{0}.{1}", assembly, relativeLocation);
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                if (stream != null)
                {
                    break;
                }
            }
            #endregion
            if (null == stream)
            {
                throw new Exception(string.Format("Could not load find from embedded resource for {0}", relativeLocation));
            }
            return stream;
        }
        #endregion
        #region colors
        /// <summary>
        /// Background colours.
        /// </summary>
        public sealed class Colors
        {
            #region fields
            /// <summary>
            /// Colours of the categories
            /// </summary>
            private static readonly Color[] _Colors;
            #endregion

            #region ctor
            /// <summary>
            /// Initializes the static fields.
            /// </summary>
            static Colors()
            {
                // One slot more than the category count holds the simulation colour, after the
                // category colours.
                _Colors = new Color[AlarmCategoriesCount + 1];
                _Colors[(int)AlarmCategory.Failure] = Color.FromArgb(255, 240, 240);
                _Colors[(int)AlarmCategory.FunctionCheck] = Color.FromArgb(255, 240, 220);
                _Colors[(int)AlarmCategory.OOS] = Color.FromArgb(255, 255, 240);
                _Colors[(int)AlarmCategory.Maintenance] = Color.FromArgb(245, 252, 255);
                _Colors[AlarmCategoriesCount] = Color.FromArgb(240, 255, 240);
            }
            #endregion

            #region method

            /// <summary>
            /// Colour of an alarm category.
            /// </summary>
            /// <param name="category">The category.</param>
            /// <returns></returns>
            public static Color FromAlarmCategory(AlarmCategory category)
            {
                return _Colors[(int)category];
            }
            /// <summary>
            /// Colour of the simulation.
            /// </summary>
            public static Color Simulation
            {
                get
                {
                    return _Colors[AlarmCategoriesCount];
                }
            }
            #endregion
        }

        /// <summary>
        /// Images
        /// </summary>
        sealed internal class Icons
        {
            #region fields
            /// <summary>
            /// Images of the categories
            /// </summary>
            private static readonly Image[] _CategoryIcons;
            #endregion

            #region ctor
            /// <summary>
            /// Initializes the static fields.
            /// </summary>
            static Icons()
            {
                // Images load on first use of Icons; a missing resource makes the type initializer
                // throw on every later use.
                _CategoryIcons = new Image[AlarmCategoriesCount];
                _CategoryIcons[(int)AlarmCategory.Failure] = ExtractImage("Resources.FMCS_failure.gif");
                _CategoryIcons[(int)AlarmCategory.FunctionCheck] = ExtractImage("Resources.FMCS_check.gif");
                _CategoryIcons[(int)AlarmCategory.Maintenance] = ExtractImage("Resources.FMCS_maintenance.gif");
                _CategoryIcons[(int)AlarmCategory.OOS] = ExtractImage("Resources.FMCS_outofspec.gif");
            }
            #endregion
            #region methods
            public static Image FromAlarmCategory(AlarmCategory alarmCategory)
            {
                return _CategoryIcons[(int)alarmCategory];
            }
            #endregion
        }
        #endregion
    }
}
