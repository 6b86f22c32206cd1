/*
 * Value types that each wrap one int and pass by value through the message-send bindings.
 */
namespace torlaTia.iOS.PlivoSharp
{
	public struct PlivoCallId
	{
		private int value;
		private PlivoCallId(int _value) : this() {
		}
	}
	
	public struct PlivoAccId{
		int value;
		private PlivoAccId(int _value) : this() {
		}
	}
}
