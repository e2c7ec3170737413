// A plain stand-in for the Fungus dialogue library: only the character's shown name.
namespace Fungus
{
	public class Character : UnityEngine.MonoBehaviour
	{
		protected string nameText;

		public string NameText => nameText;
	}
}
