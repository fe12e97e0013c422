/*
 * Decides, per member, whether it is written or read for a message at a given location. Members
 * declared outside WSMessage types always pass. Members of WSMessage types need a
 * WSMemberAttribute, and its Direction is compared with the location. Each side writes what flows
 * away from it and reads what flows toward it.
 */
using System.Reflection;
using Calnotor.Common;

namespace Calnotor.BO.Core.Messages
{
    public static class MessageSerializationLogic
    {
        public static bool CanSerializeMember(LocationType location, MemberInfo memberInfo, object obj)
        {
            if (!Types.IsEqualOrSubclass(memberInfo.DeclaringType, typeof(WSMessage)))
            {
                return true;
            }

            WSMemberAttribute attrib = memberInfo.GetCustomAttribute<WSMemberAttribute>(true);
            if (attrib == null)
            {
                return false;
            }

            // Because && binds tighter than ||, this reads: bidirectional, or ToClient written at
            // the server, or ToServer written at the client. ErrorText, marked ToClient, is
            // therefore written only by the server.
            if (attrib.Direction == DirectionType.Bidirectional ||
                location == LocationType.AtServer && attrib.Direction == DirectionType.ToClient ||
                location == LocationType.AtClient && attrib.Direction == DirectionType.ToServer)
            {
                return true;
            }

            return false;
        }

        public static bool CanParseMember(LocationType location, MemberInfo memberInfo, object obj)
        {
            if (!Types.IsEqualOrSubclass(memberInfo.DeclaringType, typeof(WSMessage)))
            {
                return true;
            }

            WSMemberAttribute attrib = memberInfo.GetCustomAttribute<WSMemberAttribute>(true);
            if (attrib == null)
            {
                return false;
            }

            // The mirror image of CanSerializeMember: the server reads ToServer members and the
            // client reads ToClient members.
            if (attrib.Direction == DirectionType.Bidirectional ||
                location == LocationType.AtServer && attrib.Direction == DirectionType.ToServer ||
                location == LocationType.AtClient && attrib.Direction == DirectionType.ToClient)
            {
                return true;
            }

            return false;
        }
    }
}
