/*
 * Starts reading the response packet and does nothing more.
 */
using UnityEngine;

public class SampleCommand : Command
{
	public SampleCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
	}	
}
