namespace BeldaNex.Utilities.WordManagement
{
    /// <summary>
    /// Selects the required text in a given range within the word document
    /// and assigns it the required format in terms of font name, bold
    /// italics and size. 
    /// </summary>
    public class RangeFormat
    {
        /// <summary>
        /// Default constructor that sets the font family as courier
        /// and establishes no bold no italics. Size 12 points.
        /// </summary>
        public RangeFormat() { }
        /// <summary>
        /// Constructor to set bold and italics. Uses courious type
        /// fonts at 12 points.
        /// </summary>
        /// <param name="isBold">bool value defines if text is to be bold</param>
        /// <param name="isItalics">bool value defines if text is to be italics</param>
        public RangeFormat(bool isBold, bool isItalics)
        {
            // Font family and size keep their field initialiser values, Courier and 12, because
            // only bold and italics are assigned here.
            Italics = isItalics;
            Bold = isBold;
        }
        /// <summary>
        /// Constructor to set all aspects of the format.
        /// </summary>
        /// <param name="fontFamily">name of the font family</param>
        /// <param name="isBold">bool value defines if text is to be bold</param>
        /// <param name="isItalics">bool value defines if text is to be italics</param>
        /// <param name="size">size of the font in points</param>
        public RangeFormat(string fontFamily, bool isBold, bool isItalics, int size)
        {
            // A null font family is stored unchanged and later passed as the font name when the
            // range is formatted.
            FontFamily = fontFamily;
            Italics = isItalics;
            Bold = isBold;
            // The size is not range checked here; Word will reject a size it cannot apply when the
            // format is used.
            Size = size;
        }
        /// <summary>
        /// Defines text should have normal font with specified name
        /// otherwise it uses the name. Default value is courier.
        /// </summary>
        public string FontFamily="Courier";
        /// <summary>
        /// Defines text should have italics font with specified value.
        /// Default value is false.
        /// </summary>
        public bool Italics=false;
        /// <summary>
        /// Defines if text should have bold font.
        /// Default value is false.
        /// </summary>
        public bool Bold = false;
        /// <summary>
        /// Size of the font in terms of points. Default value is 12.
        /// </summary>
        public int Size=12;
    }
}
