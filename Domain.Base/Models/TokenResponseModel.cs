/*
 * Holds a token response as strings: the access token, its type, the expiry, a role list and a
 * code.
 */
using System;

namespace Domain.Base.Models
{
    public class TokenResponseModel
    {
        public String AccessToken { get; set; }

        public String TokenType { get; set; }

        public String ExpiresIn { get; set; }

        public String RoleList { get; set; }

        public String Code { get; set; }
    }
}
