// Stand-in for UnityEngine.Object: the base of every engine object.
namespace UnityEngine
{
	public partial class Object
	{
		public string name { get; set; }
	}
}
