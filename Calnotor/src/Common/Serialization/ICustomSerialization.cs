namespace Calnotor.Common.Serialization
{
	/// <summary>
	/// <para>Defines a contract that allow CustomSerializer derived class instance to serialize types</para>
	/// <para>that are not known to serializer in the first place</para>
	/// </summary>
	public interface ICustomSerialization
	{
		/// <summary>called by CustomSerializer derived class to allow an object to write own state to SerializationWriter</summary>
		/// <param name="serializer">serializer that is called serialization</param>
		/// <param name="writer">the object to which to write state while serializing</param>
		void Serialize(CustomSerializer serializer, SerializationWriter writer);
		
		/// <summary>called by CustomSerializer derived class to allow an object to read own state from SerializationReader</summary>
		/// <param name="parser">parser that is caling parse method</param>
		/// <param name="reader">the object from which to restore state while parsing</param>
		void Parse(CustomParser parser, SerializationReader reader);
	}

	/// <summary>
	/// <para>Defines a contract that allow CustomSerializer derived class instance to serialize types</para>
	/// <para>that are not known to serializer in the first place</para>
	/// </summary>
	public interface ICustomSerialization2
	{
		/// <summary>
		/// Unlike ICustomSerialization, this variant also receives the member being written and the
		/// object that owns it, so the value can adapt to where it sits.
		/// </summary>
		void Serialize(CustomSerializer serializer, SerializationWriter writer, System.Reflection.MemberInfo memberInfo, object parentObj);
		/// <summary>
		/// Receives the same member and owning object as Serialize, so reading can mirror whatever
		/// that member-dependent writing did.
		/// </summary>
		void Parse(CustomParser parser, SerializationReader reader, System.Reflection.MemberInfo memberInfo, object parentObj);
	}
}
