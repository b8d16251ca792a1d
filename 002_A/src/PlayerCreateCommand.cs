/*
 * Accepts the reply but neither reads nor acts on the packet.
 */
using UnityEngine;

public class PlayerCreateCommand : Command {

	public PlayerCreateCommand() : base ()
	{
	}
	
	public override void Request(ZPacketOut _data) {
		
	}
}
