namespace Garnelia.Common
{
    /// <summary>
    /// Process-wide holder for the current user. It is null until something assigns it.
    /// </summary>
    public class UserLoggedIn
    {
        private static TableUser bl;

        /// <summary>
        /// Global reference perlu untuk mengetahui siapa pengguna saat ini. Untuk membuat trail record database.
        /// </summary>
        public static TableUser User
        {
            get { return bl; }
            set { bl = value; }
        }
    }
}
