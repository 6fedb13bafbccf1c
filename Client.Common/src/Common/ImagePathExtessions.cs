namespace Client.Common
{
    public static class ImagePathExtessions
    {
        /// <summary>
        /// The pack path of a language code's flag image of the given kind.
        /// </summary>
        public static string ToImagePath(this string langCode, ImagePathType type)
        {
            return $"/Client.Common;component/Images/Flags/{type}/{langCode}.png";
        }
    }
}
