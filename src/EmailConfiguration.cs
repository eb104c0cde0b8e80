/*
 * Holds a user's allowed, denied and newsletter sender lists plus a subject prefix, and saves or
 * loads them as XML through XmlSerializer. LoadConfiguration reads a file and records its path, so
 * the parameterless SaveConfiguration writes back to the same file. The three Add methods move an
 * address into one list: they remove it from the other two and add it to the target only if no
 * exact match is already there. Those methods set Updated, and a successful save clears it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;

namespace SharedMBENs
{
	public class UserConfiguration
	{
		//Internal working state
		private bool _Initialized;
		/// <summary>
		/// True while list changes have not yet been written; a failed save leaves it set.
		/// </summary>
		private bool _Updated;
		private string _ConfigFileName = "";

		//Properties
		private string _SubjectPrefix = "";
		private BindingList<EmailAddress> _AllowedList;
		private BindingList<EmailAddress> _DeniedList;
		private BindingList<EmailAddress> _NewsLetterList;

		public UserConfiguration()
		{
			_AllowedList = new BindingList<EmailAddress>();
			_DeniedList = new BindingList<EmailAddress>();
			_NewsLetterList = new BindingList<EmailAddress>();
		}
		
		/// <summary>
		/// Runtime state is marked XmlIgnore so that it is not written to the configuration file.
		/// </summary>
		[XmlIgnore]
		public bool Initialized
		{
			get { return _Initialized; }
			set { _Initialized = value; }
		}

		[XmlIgnore]
		public bool Updated
		{
			get { return _Updated; }
			set { _Updated = value; }
		}

		[XmlIgnore]
		public string ConfigFileName
		{
			get { return _ConfigFileName; }
			set 
			{ 
				if (!String.IsNullOrEmpty(value))
					_ConfigFileName = value.Trim(); 
			}
		}

		public string SubjectPrefix
		{
			get 
			{ 
				// Both getter and setter replace a null or empty value with "[BULK]", so the
				// prefix is never empty; a set value is also trimmed.
				if (String.IsNullOrEmpty(_SubjectPrefix))
					_SubjectPrefix = "[BULK]";

				return _SubjectPrefix; 
			}
			set 
			{
				if (String.IsNullOrEmpty(value))
					_SubjectPrefix = "[BULK]";
				else
					_SubjectPrefix = value.Trim();
			}
		}

		public BindingList<EmailAddress> AllowedList
		{
			get { return _AllowedList; }
			set { _AllowedList = value; }
		}

		public BindingList<EmailAddress> DeniedList
		{
			get { return _DeniedList; }
			set { _DeniedList = value; }
		}

		public BindingList<EmailAddress> NewsLetterList
		{
			get { return _NewsLetterList; }
			set { _NewsLetterList = value; }
		}

		/// <summary>
		/// Returns null when the file does not exist. Other errors, such as malformed XML,
		/// propagate to the caller, but the finally block still closes the stream.
		/// </summary>
		public static UserConfiguration LoadConfiguration(string ConfigFile)
		{
			UserConfiguration conf = null;
			FileStream fs = null;

			try
			{
				if (File.Exists(ConfigFile) == false)
					return null;

				XmlSerializer serializer = new XmlSerializer(typeof(UserConfiguration));
				fs = new FileStream(ConfigFile, FileMode.Open);
				conf = (UserConfiguration)serializer.Deserialize(fs);
				conf.ConfigFileName = ConfigFile;
				conf.Initialized = true;
			}
			finally
			{
				if (fs != null)
					fs.Close();
			}

			return conf;
		}

		public bool SaveConfiguration()
		{
			return SaveConfiguration(ConfigFileName);
		}

		/// <summary>
		/// Returns false for an empty path or for any exception during writing; Updated is cleared
		/// only on success.
		/// </summary>
		public bool SaveConfiguration(string ConfigFile)
		{
			bool ret = false;
			TextWriter tw = null;
			try
			{
				if (String.IsNullOrEmpty(ConfigFile))
					return ret;

				XmlSerializer serializer = new XmlSerializer(this.GetType());
				tw = new StreamWriter(ConfigFile);
				serializer.Serialize(tw, this);

				ret = true;
				_Updated = false;
			}
			catch (Exception)
			{
			}
			finally
			{
				if (tw != null)
					tw.Close();
			}

			return ret;
		}

		public bool DeniedListAdd(string Sender)
		{
			bool ret = false;

			try
			{
				if (String.IsNullOrEmpty(Sender))
					return ret;

				RemoveFromList(_AllowedList, Sender);

				if (FindInList(_DeniedList, Sender) == null)
				{
					AddToList(_DeniedList, Sender);
				}
				RemoveFromList(_NewsLetterList, Sender);
				ret = true;
				_Updated = true;
			}
			catch (Exception)
			{
			}
			return ret;
		}

		public bool AllowedListAdd(string Sender)
		{
			bool ret = false;

			try
			{
				if (String.IsNullOrEmpty(Sender))
					return ret;

				if (FindInList(_AllowedList, Sender) == null)
				{
					AddToList(_AllowedList, Sender);
				}
				RemoveFromList(_DeniedList, Sender);
				RemoveFromList(_NewsLetterList, Sender);
				ret = true;
				_Updated = true;
			}
			catch (Exception)
			{
			}
			return ret;
		}

		public bool NewsLetterListAdd(string Sender)
		{
			bool ret = false;

			try
			{
				if (String.IsNullOrEmpty(Sender))
					return ret;

				RemoveFromList(_AllowedList, Sender);
				RemoveFromList(_DeniedList, Sender);
				if (FindInList(_NewsLetterList, Sender) == null)
				{
					AddToList(_NewsLetterList, Sender);
				}
				ret = true;
				_Updated = true;
			}
			catch (Exception)
			{
			}
			return ret;
		}

		private bool AddToList(BindingList<EmailAddress> targetList, string email)
		{
			bool ret = false;

			try
			{
				if (String.IsNullOrEmpty(email))
					return ret;

				targetList.Add(new EmailAddress(email));
				ret = true;
			}
			catch { }

			return ret;
		}

		public EmailAddress FindInList(BindingList<EmailAddress> targetList, string email)
		{
			try
			{
				if (String.IsNullOrEmpty(email))
					return null;

				foreach(EmailAddress emailAddress in targetList)
				{
					 if (emailAddress.Email == email)
						return emailAddress;
				}
			}
			catch { }

			return null;
		}

		/// <summary>
		/// Only the first matching entry is removed, and false is returned when none is found.
		/// </summary>
		private bool RemoveFromList(BindingList<EmailAddress> targetList, string email)
		{
			bool ret=false;

			try
			{
				EmailAddress emailAddress = FindInList(targetList, email);

				if (emailAddress != null)
				{
					targetList.Remove(emailAddress);
					ret = true;
				}
			}
			catch { }

			return ret;
		}
	}

	/// <summary>
	/// The parameterless constructor lets XmlSerializer create instances while reading the lists.
	/// </summary>
	public class EmailAddress
	{
		private string _Email;
		private string _Comment;

		public EmailAddress()
		{
		}

		public EmailAddress(string email)
		{
			_Email = email;
		}

		public string Email
		{
			get { return _Email; }
			set { _Email = value; }
		}

		public string Comment
		{
			get { return _Comment; }
			set { _Comment = value; }
		}
	}

}
