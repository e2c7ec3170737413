/*
 * Fungus character subclass whose inherited name text can be replaced after creation.
 */
namespace Builds.Event.Script
{
    public class DynamicCharacter : Fungus.Character
    {
        public void UpdateName(string name)
        {
            // Any string, including null or empty, is stored unchanged.
            nameText = name;
        }
    }
}
