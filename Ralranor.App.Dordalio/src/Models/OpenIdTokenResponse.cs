/*
 * Holds a token endpoint reply that Newtonsoft.Json deserializes, mapping each snake_case JSON
 * field to a property and adding a local creation time.
 */
using Newtonsoft.Json;
using System;

namespace Ralranor.App.Dordalio.Models
{
    public class OpenIdTokenResponse
    {
        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }

        [JsonProperty(PropertyName = "error_description")]
        public string ErrorDescription { get; set; }

        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }

        /// <summary>
        /// Lifetime in seconds as OAuth defines expires_in; added to CreatedAt, it gives the local
        /// expiry time.
        /// </summary>
        [JsonProperty(PropertyName = "expires_in")]
        public long ExpiresIn { get; set; }

        [JsonProperty(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty(PropertyName = "refresh_expires_in")]
        public long RefreshExpiresIn { get; set; }

        [JsonProperty(PropertyName = "token_type")]
        public string TokenType { get; set; }

        [JsonProperty(PropertyName = "id_token")]
        public string IdToken { get; set; }

        [JsonProperty(PropertyName = "session_state")]
        public string SessionState { get; set; }

        [JsonProperty(PropertyName = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Set to the local clock when the object is built, so it marks when the reply was read
        /// here, not when the server issued it.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;
    }
}
