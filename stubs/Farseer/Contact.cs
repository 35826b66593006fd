// Stand-in for Farseer's Contact, handed to collision callbacks; the game reads nothing from it.
namespace FarseerPhysics.Dynamics.Contacts
{
	public class Contact
	{
	}
}
