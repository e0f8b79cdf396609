// An object that player's action button works while it is offered (ActionButton.StartGeneralObject):
// Interact on every held frame, returning whether it still wants the button held, and InteractOff on
// release.
public interface IObjectInteract
{
	bool Interact(int inPlayerNr);

	bool InteractOff();
}
