/*
 * Loads an Android asset completely into memory, taking the asset manager from the activity behind
 * the current top presentation and turning backslashes in the requested path into forward slashes
 * first.
 */
using System;
using Android.Content.Res;
using Java.IO;
using Xamarin.Essentials;
using System.IO;
using Application = Android.App.Application;
using Object = Java.Lang.Object;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.Droid.Services;

public class AndroidAssetsAccess : IAssetsAccess
{
	readonly IAppContext _app;

	public AndroidAssetsAccess(IAppContext app)
	{
		_app = app;
	}

	/// <summary>
	/// Ziel: stets einen Bytearray Dateiinhalt zurückgeben.
	/// </summary>
	public byte[] ReadAssetBytes(string fileName)
	{
		byte[] retvalue = null;
		var assets = ((Android.Content.Context)(_app.Presenter.TopPresentation.PlatformView as Android.App.Activity))
			.Assets;

		// Asset paths are looked up with forward slashes, so "img\\logo.png" becomes
		// "img/logo.png".
		fileName = ReplaceWrongFileSlashes(fileName);

		using (StreamReader reader = new StreamReader(assets.Open(fileName)))
		{
			using (var memoryStream = new MemoryStream())
			{
				// Copies the raw base stream, so the bytes are returned without any text decoding
				// by the reader.
				reader.BaseStream.CopyTo(memoryStream);
				retvalue = memoryStream.ToArray();
			}
		}

		return retvalue;
	}

	static string ReplaceWrongFileSlashes(string fileName)
	{
		return System.Text.RegularExpressions.Regex.Replace(
			fileName, @"\\", @"/");
	}
}
