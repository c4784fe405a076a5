// Stand-in for MsgPack-CLI's ObjectPacker: hands on to the MessagePack package (public fields by name, DateTime with its ticks and Kind).
using System;
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack
{
    public class ObjectPacker
    {
        static MessagePackSerializerOptions Options = MessagePackSerializerOptions.Standard.WithResolver(
            CompositeResolver.Create(NativeDateTimeResolver.Instance, ContractlessStandardResolver.Instance));

        public byte[] Pack(object value)
        {
            return MessagePackSerializer.Serialize(value.GetType(), value, Options);
        }

        public object Unpack(Type type, byte[] bytes)
        {
            return MessagePackSerializer.Deserialize(type, bytes, Options);
        }
    }
}
