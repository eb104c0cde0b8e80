/*
 * Pairs one email string with a fixed comment; because Comment has no setter, XmlSerializer skips
 * it.
 */
using System.Xml.Serialization;

namespace SharedMBENs
{
	public class EmailList
	{
		private string _Email;

		public EmailList()
		{
		}

		public EmailList(string email)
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
			get { return "This is a comment"; }
		}
	}
}
