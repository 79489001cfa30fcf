namespace Garnelia.Common
{
    /// <summary>
    /// Save contract: an empty string means success, and any other text is the error message.
    /// </summary>
    public interface ISave
    {
        /// <summary>
        /// Return "" string kosong untuk sukses. Return karakter error untuk return pesan error-nya.
        /// </summary>
        string Save();
    }
}
