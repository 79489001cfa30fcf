namespace Garnelia.Common
{
    /// <summary>
    /// Process-wide holder for the current user. It is null until something assigns it.
    /// </summary>
    public class UserLoggedIn
    {
        private static TableUser _user;

        /// <summary>
        /// Global reference perlu untuk mengetahui siapa pengguna saat ini. Untuk membuat trail record database.
        /// </summary>
        public static TableUser User
        {
            get { return _user; }
            set { _user = value; }
        }
    }
}
