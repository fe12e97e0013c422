using Calnotor.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

#if !PCL
using System.Runtime.CompilerServices;
#endif


namespace Calnotor.BO.Core.DTO
{
    public delegate object CustomMapAction(Mapper mapper, TypeMapping typeMapping, 
        object srcObj, object targetObj, MemberMappingArgs memberArgs);

    public interface IDataTransferObject
    {
        long id { get; set; }
        Guid? uid { get; set; }
    }

    /// <summary>
    /// Mapping von Objekt nach Masterdata-DTO und Clientdata-DTO
    /// </summary>
    public class TypeMappings
    {
        readonly Dictionary<Type, TypeMapping> Mappings = new Dictionary<Type, TypeMapping>();

        public List<TypeMapping> GetMappings()
        {
            return Mappings.Values.ToList();
        }

        public TypeMapping RegisterMapping<TSource, TTarget>(CustomMapAction sourceToTarget = null)
        {
            return RegisterMapping(typeof(TSource), typeof(TTarget), sourceToTarget);
        }
        public TypeMapping RegisterMapping(Type srcType, Type targetType, CustomMapAction sourceToTarget = null)
        {
            var tm = new TypeMapping(this, srcType, targetType, sourceToTarget);
            Mappings[srcType] = tm;
            return tm;
        }

        public object Map(Mapper mapper, object srcObj, object targetObj, Type srcType, Type targetType, MemberMappingArgs memberArgs)
        {
            TypeMapping tm;
            if(Mappings.TryGetValue(srcType, out tm)) 
            {
                return tm.Map(mapper, srcObj, targetObj, memberArgs);
            }

            // Da Nullable-Types (long?, int?) evtl. erst registriert werden, falls der Wert != Null ist,
            // liegt hier meist kein Mapping vor. Daher wird explizit ein Mapping für den Underlying-Type gesucht.
            // Analog für Enums (hier wird Enum-Interface udn Underlying-Type beachtet)
            {
                var genericType = Types.GetGenericNullable(srcType);
                foreach(var mapping in Mappings) 
                {
                    if (Types.IsEqualOrSubclassCheckNullable(mapping.Key, genericType))
                    {
                        return mapping.Value.Map(mapper, srcObj, targetObj, memberArgs);
                    }
                }
            }

            return mapper.OnMissingTypeMapping(srcObj, targetObj, srcType, targetType, memberArgs);            
        }
    }

    public class TypeMapping
    {
        public readonly TypeMappings TypeMappings;

        public readonly Type SourceType, TargetType;
        public readonly CustomMapAction CustomMapping;
        public readonly List<MemberMapping> MemberMappings = new List<MemberMapping>();

        public TypeMapping(TypeMappings typeMappings, Type srcType, Type targetType, CustomMapAction customMapping)
        {
            TypeMappings = typeMappings;

            SourceType = srcType ?? throw new ArgumentNullException(nameof(srcType));
            TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));
            // sofern nichts explizit gemappt wird, wird ein leere Instanz des Zieltyps erzeugt (für null bleibt das Ziel null)
            CustomMapping = customMapping ?? DefaultMapping;

            if(!srcType.GetTypeInfo().IsValueType)
            {
                CreateMemberMappings();
            }
        }

        private void CreateMemberMappings() 
        {
            foreach(var src_pi in SourceType.GetRuntimeProperties()) 
            {
                if(!src_pi.CanRead) continue;

                var target_pi = TargetType.GetRuntimeProperty(src_pi.Name);
                if (target_pi != null)
                {
                    if (target_pi.CanWrite) MemberMappings.Add(new MemberMapping(this, src_pi, target_pi));
                }
                else
                {
                    var target_fi = TargetType.GetRuntimeField(src_pi.Name);
                    if (target_fi != null) MemberMappings.Add(new MemberMapping(this, src_pi, target_fi));
                }
            }
            foreach (var src_fi in SourceType.GetRuntimeFields()) 
            {
                var target_fi = TargetType.GetRuntimeField(src_fi.Name);
                if (target_fi != null)
                    MemberMappings.Add(new MemberMapping(this, src_fi, target_fi));
                else
                {
                    var target_pi = TargetType.GetRuntimeProperty(src_fi.Name);
                    if (target_pi != null && target_pi.CanWrite) MemberMappings.Add(new MemberMapping(this, src_fi, target_pi));
                }
            }
        }

        private static object DefaultMapping(Mapper mapper, TypeMapping typeMapping, 
            object srcObj, object targetObj, MemberMappingArgs memberArgs) 
        {
            if (targetObj==null && srcObj!=null) targetObj = Activator.CreateInstance(typeMapping.TargetType);

            if (srcObj != null && !typeMapping.SourceType.GetTypeInfo().IsValueType)
            {
                mapper.AddMappedObj(srcObj, targetObj);
                typeMapping.MapMembers(mapper, srcObj, targetObj);                
            }
            return targetObj;
        }

        /// <summary>
        /// erzeugt Instanz von TargetType und mappt alle Member von srcObj (sofern kompatibel) in die neue Instanz
        /// </summary>
        /// <param name="mapper">Mappper, der die Zwischentabelle steuert</param>
        /// <param name="srcObj">Quellobjekt</param>
        public object Map(Mapper mapper, object srcObj, object targetObj, MemberMappingArgs memberArgs)
        {
            // prüfen, ob ein Objekt für das srcObj in der Zieldomäne schon existiert
            if (targetObj==null && srcObj!=null && mapper.FindMappedObj(srcObj, out targetObj)) return targetObj;

            targetObj = CustomMapping(mapper, this, srcObj, targetObj, memberArgs);

            if (targetObj!=null && srcObj!=null)
            {
                // Neues Ziel-Objekt in der Zwischentabelle hinterlegen
                mapper.AddMappedObj(srcObj, targetObj);
            }

            return targetObj;
        }

        public void MapMembers(Mapper mapper, object srcObj, object targetObj) 
        {
            if (srcObj == null) throw new ArgumentNullException(nameof(srcObj));
            if (targetObj == null) throw new ArgumentNullException(nameof(targetObj));

            foreach (var mbrMap in MemberMappings)
            {
                mbrMap.MapMember(mapper, srcObj, targetObj);
            }
        }
    }

    public class MemberMapping
    {
        public readonly TypeMapping TypeMapping;

        /// <summary>
        /// muss Field oder Property sein
        /// </summary>
        public readonly MemberInfo SourceMember, TargetMember;
        public readonly Type SourceMemberType, TargetMemberType;

        readonly Func<object, object> GetSourceValue;
        readonly Action<object, object> SetTargetValue;
        /// <summary>
        /// stellt readonly-Zugriff aus der Zieldomäne auf ein Memeber bereit
        /// </summary>
        public readonly Func<object, object> GetTargetValue;

        readonly Action<Mapper, object, object, object> MappingAction;

        public MemberMapping(TypeMapping typeMapping, MemberInfo sourceMember, MemberInfo targetMember)
        {
            this.TypeMapping = typeMapping;

            SourceMember = sourceMember;
            TargetMember = targetMember;

            // Read- und Write-Accessoren für Source- und Target-Member generieren
            {
                if (SourceMember is PropertyInfo source_pi)
                {
                    SourceMemberType = source_pi.PropertyType;

                    
                    GetSourceValue = srcObj => source_pi.GetValue(srcObj);
                }
                else
                {
                    var source_fi = (FieldInfo)SourceMember;
                    SourceMemberType = source_fi.FieldType;
                    GetSourceValue = srcObj => source_fi.GetValue(srcObj);
                }

                if (TargetMember is PropertyInfo target_pi)
                {
                    TargetMemberType = target_pi.PropertyType;
                    SetTargetValue = (targetObj, value) => target_pi.SetValue(targetObj, value);
                    GetTargetValue = targetObj => target_pi.GetValue(targetObj);
                }
                else
                {
                    var target_fi = (FieldInfo)TargetMember;
                    TargetMemberType = target_fi.FieldType;
                    SetTargetValue = (targetObj, value) => target_fi.SetValue(targetObj, value);
                    GetTargetValue = targetObj => target_fi.GetValue(targetObj);
                }
            }

            if (SourceMemberType == TargetMemberType || SourceMemberType == Nullable.GetUnderlyingType(TargetMemberType))
            {
                MappingAction = (mapper, srcObj, targetObj, value) => TrySetTargetValue(targetObj, value);
            }
            else
            {
                MappingAction = ConvertValue;
            }
        }

        public void MapMember(Mapper mapper, object srcObj, object targetObj)
        {
            var sourceValue =  GetSourceValue(srcObj);
            MappingAction(mapper, srcObj, targetObj, sourceValue);
        }

        void ConvertValue(Mapper mapper, object srcObj, object targetObj, object sourceValue)
        {
            var targetValue = TypeMapping.TypeMappings.Map(mapper, sourceValue, null, sourceValue?.GetType() ?? SourceMemberType, TargetMemberType,
                new MemberMappingArgs(this, srcObj, targetObj));
            TrySetTargetValue(targetObj, targetValue);
        }

        void TrySetTargetValue(object targetObj, object value)
        {
            try
            {
                SetTargetValue(targetObj, value);
            }
            catch (Exception ex)
            {
                string trace = "Exception: " + ex.Message + "\r\n" + ex.StackTrace;

                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    trace += "\r\n\r\nInnerException: " + ex.Message + "\r\n" + ex.StackTrace;
                }

                throw new Exception(string.Format(
                    "Fehler beim Schreiben von {0}.{1} ({2}) nach {3}.{4} ({5}).\r\nValue: {6}\r\n{7}",
                    SourceMember.DeclaringType.Name,
                    SourceMember.Name,
                    SourceMemberType.Name,
                    TargetMember.DeclaringType.Name,
                    TargetMember.Name,
                    TargetMemberType.Name,
                    value,
                    trace), ex);
            }
        }
    }

    public class MemberMappingArgs
    {
        public MemberMapping MemberMapping;
        public object SrcObj;
        public object TargetObj;

        public MemberMappingArgs(MemberMapping memberMapping, object srcObj, object targetObj)
        {
            this.MemberMapping = memberMapping;
            this.SrcObj = srcObj;
            this.TargetObj = targetObj;
        }
    }
}
