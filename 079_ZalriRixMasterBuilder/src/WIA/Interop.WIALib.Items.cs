namespace WIA
{
	// The device and the item the scanner dialog (ICommonDialog) hands back and takes. The program
	// passes them from one dialog call to the next and reads nothing from them.
	public interface Device
	{
	}

	public interface Item
	{
	}
}
