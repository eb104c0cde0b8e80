/*
 * These xUnit tests exercise the configuration lists, the subject prefix, saving and loading, the
 * storage paths, the sound resource and email list serialization. xUnit builds a new instance for
 * each test, so every test gets its own random temp path, and Dispose deletes that folder with its
 * contents.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace SharedMBENs.Tests
{
	public class SharedMBENsTests : IDisposable
	{
		/// <summary>
		/// The folder is not created here, so tests that write files create it themselves.
		/// </summary>
		private string _TempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			if (Directory.Exists(_TempFolder))
				Directory.Delete(_TempFolder, true);
		}

		[Fact]
		public void ListsStayExclusiveWithoutDuplicatesAndSetUpdated()
		{
			UserConfiguration conf = new UserConfiguration();
			// Every move between two lists, and a repeat into each list.
			foreach (char step in "ADDNNANDAA")
			{
				// Each character adds the same address to one list, and that list must then be the
				// only one holding it, so an add moves the address out of the other lists. For
				// example, after "AD" the allowed list is empty and the denied list holds one
				// entry. A repeat such as the second D still returns true and keeps the count at
				// 1.
				Assert.True(step == 'A' ? conf.AllowedListAdd("a@example.org") : step == 'D' ? conf.DeniedListAdd("a@example.org") : conf.NewsLetterListAdd("a@example.org"));
				Assert.Equal(step == 'A' ? 1 : 0, conf.AllowedList.Count);
				Assert.Equal(step == 'D' ? 1 : 0, conf.DeniedList.Count);
				Assert.Equal(step == 'N' ? 1 : 0, conf.NewsLetterList.Count);
			}
			Assert.True(conf.Updated);
			// FindInList returns the stored entry itself, not an equal copy.
			Assert.Same(conf.AllowedList[0], conf.FindInList(conf.AllowedList, "a@example.org"));
		}

		[Fact]
		public void EmptySenderReturnsFalseAndChangesNothing()
		{
			UserConfiguration conf = new UserConfiguration();
			// Empty or null senders are rejected without setting Updated.
			Assert.False(conf.AllowedListAdd(""));
			Assert.False(conf.DeniedListAdd(null));
			Assert.False(conf.NewsLetterListAdd(""));
			Assert.False(conf.Updated);
			Assert.Empty(conf.AllowedList);
			Assert.Empty(conf.DeniedList);
			Assert.Empty(conf.NewsLetterList);
			Assert.Null(conf.FindInList(conf.AllowedList, ""));
		}

		[Fact]
		public void SubjectPrefixFallsBackToBulkAndIsTrimmed()
		{
			UserConfiguration conf = new UserConfiguration();
			Assert.Equal("[BULK]", conf.SubjectPrefix);
			// The setter trims surrounding spaces, and an empty value reads back as the "[BULK]"
			// default.
			conf.SubjectPrefix = "  [NEWS] ";
			Assert.Equal("[NEWS]", conf.SubjectPrefix);
			conf.SubjectPrefix = "";
			Assert.Equal("[BULK]", conf.SubjectPrefix);
		}

		[Fact]
		public void SaveThenLoadGivesTheConfigurationBack()
		{
			Directory.CreateDirectory(_TempFolder);
			string file = Path.Combine(_TempFolder, "Configuration.xml");
			UserConfiguration conf = new UserConfiguration();
			conf.SubjectPrefix = "[NEWS]";
			conf.AllowedListAdd("a@example.org");
			conf.AllowedList[0].Comment = "friend";
			conf.DeniedListAdd("b@example.org");
			conf.NewsLetterListAdd("c@example.org");
			conf.ConfigFileName = file;

			// A successful save clears Updated. The reloaded object keeps its file name, is
			// Initialized, and starts with Updated false.
			Assert.True(conf.SaveConfiguration());
			Assert.False(conf.Updated);

			UserConfiguration loaded = UserConfiguration.LoadConfiguration(file);
			Assert.Equal("[NEWS]", loaded.SubjectPrefix);
			Assert.Equal("a@example.org", loaded.AllowedList[0].Email);
			Assert.Equal("friend", loaded.AllowedList[0].Comment);
			Assert.Equal("b@example.org", loaded.DeniedList[0].Email);
			Assert.Equal("c@example.org", loaded.NewsLetterList[0].Email);
			Assert.Equal(file, loaded.ConfigFileName);
			Assert.True(loaded.Initialized);
			Assert.False(loaded.Updated);
		}

		[Fact]
		public void MissingFileLoadsNullAndEmptyPathDoesNotSave()
		{
			// The temp folder does not exist yet, so the load returns null rather than throwing.
			Assert.Null(UserConfiguration.LoadConfiguration(Path.Combine(_TempFolder, "none.xml")));
			UserConfiguration conf = new UserConfiguration();
			conf.AllowedListAdd("a@example.org");
			// No ConfigFileName was set, so the save fails and Updated stays true.
			Assert.False(conf.SaveConfiguration());
			Assert.True(conf.Updated);
		}

		[Fact]
		public void StoragePathsAndFolderCreation()
		{
			// The expected paths are built with backslashes, which ties this test to Windows-style
			// paths.
			Assert.EndsWith("\\", CommonFunctions.MyDocumentsPath);
			Assert.Equal(CommonFunctions.MyDocumentsPath + "Contoso\\MBE", CommonFunctions.AppStorageFolder);
			Assert.Equal(CommonFunctions.AppStorageFolder + "\\Configuration.xml", CommonFunctions.ConfigurationFile);

			string folder = Path.Combine(_TempFolder, "A", "B");
			Assert.True(CommonFunctions.CreateLocalStorageFolder(folder));
			Assert.True(Directory.Exists(folder));
			// Creating a folder that already exists still succeeds.
			Assert.True(CommonFunctions.CreateLocalStorageFolder(folder));

			string file = Path.Combine(_TempFolder, "file");
			File.WriteAllText(file, "");
			// A path under an existing file cannot be created, and the method reports false
			// instead of throwing.
			Assert.False(CommonFunctions.CreateLocalStorageFolder(Path.Combine(file, "C")));
		}

		[Fact]
		public void SilenceIsAWaveInTheLibraryResources()
		{
			using (Stream stream = Properties.Resources.ResourceManager.GetStream("Silence"))
			{
				byte[] header = new byte[4];
				stream.Read(header, 0, 4);
				// The first four bytes must be the ASCII "RIFF" container header.
				Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(header));
			}
		}

		[Fact]
		public void EmailListSerializesOnlyTheEmail()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(EmailList));
			StringWriter sw = new StringWriter();
			serializer.Serialize(sw, new EmailList("d@example.org"));
			string xml = sw.ToString();
			// The serialized XML carries only Email, so a Comment never reaches the file.
			Assert.DoesNotContain("Comment", xml);
			EmailList list = (EmailList)serializer.Deserialize(new StringReader(xml));
			Assert.Equal("d@example.org", list.Email);
		}
	}
}
