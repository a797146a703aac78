/*
 * An error with a numeric code, a message fixed at construction and an optional inner error, so
 * errors can form a chain. DoCopyCode builds one together with its inner error.
 */
using Ralranor.App.Core;

namespace Ralranor.App.PeldaVia.Models
{
    public class CiboError
    {
        public int Code { get; set; }

        public CiboError Inner { get; set; }

        public string Message { get; }

        public CiboError(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public static CiboError DoCopyCode(int code, string message, CiboError inner)
        {
            return new CiboError(code, message)
            {
                Inner = inner
            };
        }
    }
}
