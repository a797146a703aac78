/*
 * Wraps the outcome of an HTTP call to a web API in one object, built through four static
 * factories: error with a parsed error body, error without one, exception, and success with parsed
 * content. Every setter except Time is private, so after creation only Time can be changed from
 * outside. ToString renders the whole record for logging, and WebHelper turns a
 * NameValueCollection into a URL query string.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Net.Http.Headers;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
	/// <summary>
	/// Both type parameters must be reference types, which lets the factories set Content or Error
	/// to null.
	/// </summary>
	public class WebApiResponse<TContent, TError> where TError : class where TContent : class
	{
		public TContent Content { get; private set; }

		public TError Error { get; private set; }

		public Exception Exception { get; private set; }

		public HttpStatusCode? HttpStatus { get; private set; }

		public Uri RequestUri { get; private set; }

		public object RawRequestContent { get; private set; }

		public string RawResponseContent { get; private set; }

		public bool Success { get; private set; }

		/// <summary>
		/// No factory sets Time, so it stays 0 unless the caller records it afterwards; ToString
		/// prints it unchanged.
		/// </summary>
		public long Time { get; set; }

		/// <summary>
		/// Builds a failure that has an HTTP status and a parsed error body; RawResponseContent is
		/// set to an empty string rather than the raw body.
		/// </summary>
		public static WebApiResponse<TContent, TError> CreateErrorResponse(Uri requestUri, object reqContent, HttpStatusCode statusCode, TError error)
		{
			return new WebApiResponse<TContent, TError>
			{
				Success = false,
				RawRequestContent = reqContent,
				RawResponseContent = "",
				RequestUri = requestUri,
				Content = null,
				Error = error,
				HttpStatus = statusCode
			};
		}

		/// <summary>
		/// Same as the overload above, but it leaves Error null.
		/// </summary>
		public static WebApiResponse<TContent, TError> CreateErrorResponse(Uri requestUri, object reqContent, HttpStatusCode statusCode)
		{
			return new WebApiResponse<TContent, TError>
			{
				Success = false,
				RawRequestContent = reqContent,
				RawResponseContent = "",
				RequestUri = requestUri,
				Content = null,
				Error = null,
				HttpStatus = statusCode
			};
		}

		/// <summary>
		/// Builds a failure with no HTTP status at all: HttpStatus is null, so ToString prints "no
		/// Code", and Content and Error keep their default null.
		/// </summary>
		public static WebApiResponse<TContent, TError> CreateExceptionResponse(Uri requestUri, object reqContent, Exception webException)
		{
			return new WebApiResponse<TContent, TError>
			{
				Success = false,
				RawRequestContent = reqContent,
				RawResponseContent = "",
				RequestUri = requestUri,
				Exception = webException,
				HttpStatus = null
			};
		}

		/// <summary>
		/// The only factory that sets Success to true and keeps the raw response text.
		/// </summary>
		public static WebApiResponse<TContent, TError> CreateSuccessResponse(Uri requestUri, object reqContent, string rspContent, HttpStatusCode statusCode, TContent response)
		{
			return new WebApiResponse<TContent, TError>
			{
				Success = true,
				RawRequestContent = reqContent,
				RawResponseContent = rspContent,
				RequestUri = requestUri,
				Content = response,
				Error = null,
				HttpStatus = statusCode
			};
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.AppendLine("WebApiResponse -> ");
			sb.AppendLine($"HttpStatus: {HttpStatus?.ToString() ?? "no Code"}");
			sb.AppendLine($"Time:       {Time}");
			sb.AppendLine($"Uri:        \n{RequestUri}");

			// On failure the request object is dumped as indented JSON; on success only its type's
			// full name is printed.
			if (!Success && RawRequestContent != null)
			{
				sb.AppendLine("RawRequestContent:\n" + Newtonsoft.Json.JsonConvert.SerializeObject(RawRequestContent, Newtonsoft.Json.Formatting.Indented));
			}
			else if (RawRequestContent != null)
			{
				sb.AppendLine("Request:     " + RawRequestContent.GetType().FullName);
			}
			// Bodies longer than 3501 characters print only their first 3500 followed by "..."; a
			// 5000-character body shows 3500 characters, while one of exactly 3501 prints in full.
			if (!string.IsNullOrEmpty(RawResponseContent))
				sb.AppendLine(RawResponseContent.Length > 3501 ? "RawResponseContent:\n" + RawResponseContent.Substring(0, 3500) + "..." : "RawResponseContent:\n" + RawResponseContent);
			// Content, Error and Exception go through their own ToString, so a type without an
			// override prints just its type name.
			if (Content != null)
				sb.AppendLine($"Content:    \n{Content}");
			if (Error != null)
				sb.AppendLine($"Error:      \n{Error}");
			if (Exception != null)
				sb.AppendLine($"Exception:  \n{Exception}");

			return sb.ToString();
		}
	}
	  
	public static class WebHelper
	{
		/// <summary>
		/// Emits one key=value pair per value, each key and value passed through
		/// HttpUrlTools.UrlEncode with UTF-8, so a key holding two values appears twice, as in
		/// ?a=1&amp;a=2&amp;b=x.
		/// </summary>
		public static string ToQueryString(NameValueCollection nvc)
		{
			var array = (from key in nvc.AllKeys
						 from value in nvc.GetValues(key)
						 select HttpUrlTools.UrlEncode(key, Encoding.UTF8) + "=" + HttpUrlTools.UrlEncode(value, Encoding.UTF8)).ToArray();
			// The pairs are joined with "&" after a leading "?", so an empty collection yields
			// just "?".
			return "?" + string.Join("&", array);
		}
	}
} 
