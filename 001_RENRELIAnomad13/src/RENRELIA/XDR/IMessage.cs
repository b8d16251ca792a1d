// The files that write Translator.Serializer import only RENRELIA.XDR, so the nested namespace is named here once.
global using Translator = RENRELIA.XDR.Translator;

namespace RENRELIA.XDR
{
	/// <summary>
	/// The base of every XDR request, answer and nested structure. A top-level message writes its
	/// 4-byte big-endian ID before its body; as a sub-message (nested through the Serializer) it
	/// writes the body alone.
	/// </summary>
	public abstract class IMessage
	{

		public abstract int GetID();

		public abstract string GetName();

		public abstract int GetLength();

		public abstract void Save(System.IO.BinaryWriter stream);

		public abstract void Load(System.IO.BinaryReader stream);

		public abstract void SetSubMessageFlag(bool flag);

		public abstract bool GetSubMessageFlag();
	}
}
