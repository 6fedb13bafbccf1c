namespace Core.Model
{
    /// <summary>
    /// 国际手机区号
    /// </summary>
    public enum PhoneZoneCode
    {
        /// <summary>
        /// Values are the dialing codes themselves.
        /// </summary>
        China=86,
        // ReSharper disable once IdentifierTypo
        SouthKorea=82,
    }
}
