// The library's resources (Properties/Resources.resx); only the member the code calls.
namespace SharedMBENs.Properties
{
	internal class Resources
	{
		private static System.Resources.ResourceManager _ResourceManager;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (_ResourceManager == null)
					_ResourceManager = new System.Resources.ResourceManager("SharedMBENs.Properties.Resources", typeof(Resources).Assembly);
				return _ResourceManager;
			}
		}
	}
}
