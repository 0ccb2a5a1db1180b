namespace Fabric.Services.Data
{
    /// <summary>
    /// The identity service's token reply.
    /// </summary>
    internal class Response
    {
        public string access_token { get; set; }

        public string token_type { get; set; }
    }
}
