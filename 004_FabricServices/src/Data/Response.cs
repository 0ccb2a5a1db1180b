namespace Fabric.Services.Data
{
    /// <summary>
    /// The identity service's token reply; expires_in is in seconds.
    /// </summary>
    internal class Response
    {
        public string access_token { get; set; }

        public int expires_in { get; set; }

        public string token_type { get; set; }
    }
}
