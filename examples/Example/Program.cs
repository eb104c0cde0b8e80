/*
 * Makes sure the app storage folder exists, then loads the saved user configuration. If loading
 * returns null, it starts an empty configuration that will save to the standard configuration
 * file. Command-line arguments add addresses to the allowed, denied or newsletter lists. The
 * configuration is written back only when something changed, then printed, and a sound is played.
 */
using System;
using System.ComponentModel;
using System.Threading;
using SharedMBENs;

namespace Example
{
	class Program
	{
		static int Main(string[] args)
		{
			CommonFunctions.CreateLocalStorageFolder(CommonFunctions.AppStorageFolder);
			UserConfiguration conf = UserConfiguration.LoadConfiguration(CommonFunctions.ConfigurationFile);
			if (conf == null)
			{
				conf = new UserConfiguration();
				conf.ConfigFileName = CommonFunctions.ConfigurationFile;
			}

			// Arguments are read in verb/address pairs, so "allow a@x deny b@y" runs with i at 0
			// and then 2. A bad verb, or a final verb with no address (Sender null), prints usage
			// and returns 1 before any save.
			for (int i = 0; i < args.Length; i += 2)
			{
				string Sender = i + 1 < args.Length ? args[i + 1] : null;
				bool ret;
				if (args[i] == "allow" && Sender != null)
					ret = conf.AllowedListAdd(Sender);
				else if (args[i] == "deny" && Sender != null)
					ret = conf.DeniedListAdd(Sender);
				else if (args[i] == "newsletter" && Sender != null)
					ret = conf.NewsLetterListAdd(Sender);
				else
				{
					Console.WriteLine("Usage: Example.exe [allow|deny|newsletter ADDRESS]...");
					return 1;
				}

				if (ret == false)
					Console.WriteLine("Not added: \"" + Sender + "\"");
			}

			// A failed save is only reported, and the program still prints the configuration and
			// returns 0.
			if (conf.Updated && conf.SaveConfiguration() == false)
				Console.WriteLine("Could not save " + conf.ConfigFileName);

			Console.WriteLine("Configuration: " + conf.ConfigFileName);
			Console.WriteLine("Subject prefix: " + conf.SubjectPrefix);
			PrintList("Allowed", conf.AllowedList);
			PrintList("Denied", conf.DeniedList);
			PrintList("Newsletter", conf.NewsLetterList);

			CommonFunctions.PlaySound("Silence");
			Thread.Sleep(1000);
			return 0;
		}

		static void PrintList(string Name, BindingList<EmailAddress> List)
		{
			Console.Write(Name + ":");
			foreach (EmailAddress emailAddress in List)
				Console.Write(" " + emailAddress.Email);
			Console.WriteLine();
		}
	}
}
