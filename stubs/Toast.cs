// Stand-in for the phone's toast message: the message is printed.
using System;

public class Toast
{
	// The last message shown.
	public string lastMessage;

	public void showToast(string message)
	{
		lastMessage = message;
		Console.WriteLine("Toast: " + message);
	}
}
