namespace Client.MapModels
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    public class UserInfoVModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
