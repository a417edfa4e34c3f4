// Stand-in for the program's hidden string table, which is not part of this source.
// It does not decode anything: each key comes back as its own number in text (312 gives "312").
namespace TextResources
{
	public static class StringLookup
	{
		public static string PPDNb8a77P(int key)
		{
			return key.ToString();
		}
	}
}
