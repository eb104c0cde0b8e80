/*
 * Builds paths under the user's Personal (Documents) folder for the app's storage folder and its
 * configuration file, creates that folder when asked, and plays sounds stored as app resources.
 * Folder creation and sound playback both swallow every exception.
 */
using System;
using System.Linq;
using System.IO;
using System.Media;

namespace SharedMBENs
{
	public class CommonFunctions
	{
		public static string MyDocumentsPath
		{
			get
			{
				string folderName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				// The separator is added only when it is missing, so callers can append a file
				// name directly.
				if (folderName.EndsWith("\\") == false)
					folderName += "\\";
				return folderName;
			}
		}

		public static string AppStorageFolder
		{
			get
			{
				string AppFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				if (AppFolder.EndsWith("\\") == false)
					AppFolder += "\\";

				// The returned path has no trailing separator, which is why ConfigurationFile
				// inserts one before the file name.
				AppFolder += "Contoso\\MBE";

				return AppFolder;
			}
		}

		private static string _ConfigFileName = "Configuration.xml";
		public static string ConfigurationFile
		{
			get { return AppStorageFolder + "\\" + _ConfigFileName; }
		}

		/// <summary>
		/// Returns true if the folder already existed or was just created, and false if any
		/// exception was thrown.
		/// </summary>
		public static bool CreateLocalStorageFolder(string FolderName)
		{
			bool ret = false;

			try
			{
				if (Directory.Exists(FolderName) == false)
					Directory.CreateDirectory(FolderName);

				ret = true;
			}
			catch (Exception)
			{
			}

			return ret;
		}

		/// <summary>
		/// Any failure, such as a resource that cannot be loaded, is ignored, and nothing is
		/// played.
		/// </summary>
		public static void PlaySound(string resourcename)
		{
			try
			{
				//Get the stream from an app resource
				using (UnmanagedMemoryStream stream = Properties.Resources.ResourceManager.GetStream(resourcename))
				{
					//Create the sound player with the stream of a sound playable file
					System.Media.SoundPlayer player = new System.Media.SoundPlayer(stream);

					//Play the sound
					player.Load();
					player.Play();
				}
			}
			catch (Exception) { }
		}

 	}
}
