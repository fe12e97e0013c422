/*
 * Copies values between object graphs by reflection, matching members by name. Map looks up or
 * creates the target for a source object and records the pair in MappedObjects before copying
 * members. MapMembers then walks every writable property and every field of the target type and
 * pulls the same-named property or field from the source. SetValue recurses back into Map when the
 * types differ. Because the pair is recorded first, a source reached again through a cycle or a
 * shared reference maps to the same target. CreateTargetObj and CanMapMembers let callers replace
 * object creation and the decision to copy members.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Calnotor.Common;

namespace Calnotor.BO.Core.DTO
{
    public class DtoMapper
    {
        /// <summary>
        /// Source-to-target pairs for this mapper instance. Keys use the source's Equals and
        /// GetHashCode. Entries last as long as the mapper, so reusing one mapper returns earlier
        /// targets.
        /// </summary>
        private readonly Dictionary<object, object> MappedObjects = new Dictionary<object, object>();

        public Func<object, Type, Type, object> CreateTargetObj;
        public Func<object, object, bool> CanMapMembers;

        /// <summary>
        /// Scans the pairs with Equals rather than a hash lookup, and returns null when no pair
        /// matches.
        /// </summary>
        public object FindMappedObj(object srcObj)
        {
            if (srcObj == null)
            {
                throw new ArgumentNullException(nameof(srcObj));
            }

            foreach (var kv in this.MappedObjects)
            {
                if (srcObj.Equals(kv.Key))
                {
                    return kv.Value;
                }
            }

            return null;
        }

        public void AddMappedObj(object srcObj, object targetObj)
        {
            if (srcObj == null)
            {
                throw new ArgumentNullException(nameof(srcObj));
            }

            // Dictionary.Add throws when an equal source is already recorded, including one
            // recorded by Map.
            this.MappedObjects.Add(srcObj, targetObj);
        }

        public TTarget Map<TTarget>(object srcObj)
            where TTarget : class
        {
            // Uses the runtime type of srcObj as the source type, whereas the two-type overload
            // uses the static TSource.
            return (TTarget)Map(srcObj, null, srcObj.GetType(), typeof(TTarget));
        }

        public TTarget Map<TSource, TTarget>(TSource srcObj, TTarget targetObj = null)
            where TTarget : class
        {
            return (TTarget)Map(srcObj, targetObj, typeof(TSource), typeof(TTarget));
        }

        public object Map(object srcObj, Type targetType)
        {
            return this.Map(srcObj, null, srcObj.GetType(), targetType);
        }

        /// <summary>
        /// A supplied targetObj is filled directly and is not recorded. Only a created target is
        /// registered, and an already recorded one is returned without copying its members again.
        /// </summary>
        public object Map(object srcObj, object targetObj, Type srcType, Type targetType)
        {
            if (targetObj == null)
            {
                bool result = this.MappedObjects.TryGetValue(srcObj, out targetObj);
                if (result)
                {
                    return targetObj;
                }
                else
                {
                    targetObj = this.OnCreateTargetObj(srcObj, srcType, targetType);
                    // Recorded before MapMembers so that recursive calls for the same source
                    // return this target instead of recursing without end.
                    this.MappedObjects.Add(srcObj, targetObj);
                }
            }

            // By default members are copied only when a target exists, so a CreateTargetObj that
            // returns null makes Map return null without copying.
            if (this.OnCanMapMembers(srcObj, targetObj))
            {
                this.MapMembers(srcObj, targetObj, srcType, targetType);
            }

            return targetObj;
        }

        public void MapMembers(object srcObj, object targetObj, Type srcType, Type targetType)
        {
            foreach (var target_pi in targetType.GetRuntimeProperties())
            {
                if (!target_pi.CanWrite)
                {
                    continue;
                }

                // The source property is tried first. When it is missing, or SetValue declines a
                // null value of a different type, a same-named source field is tried instead.
                var src_pi = srcType.GetRuntimeProperty(target_pi.Name);
                if (src_pi != null
                    && this.SetValue(src_pi.PropertyType,
                        target_pi.PropertyType,
                        src_pi.GetValue(srcObj),
                        (object v) => target_pi.SetValue(targetObj, v)))
                {
                    continue;
                }

                var src_fi = srcType.GetRuntimeField(target_pi.Name);
                if (src_fi != null)
                {
                    this.SetValue(src_fi.FieldType,
                        target_pi.PropertyType,
                        src_fi.GetValue(srcObj),
                        (object v) => target_pi.SetValue(targetObj, v));
                }
            }
            // Target fields are filled by the same rule: source property first, then source field.
            foreach (var target_fi in targetType.GetRuntimeFields())
            {
                var src_pi = srcType.GetRuntimeProperty(target_fi.Name);
                if (src_pi != null
                    && this.SetValue(src_pi.PropertyType,
                        target_fi.FieldType,
                        src_pi.GetValue(srcObj),
                        (object v) => target_fi.SetValue(targetObj, v)))
                {
                    continue;
                }

                var src_fi = srcType.GetRuntimeField(target_fi.Name);
                if (src_fi != null)
                {
                    this.SetValue(src_fi.FieldType,
                        target_fi.FieldType,
                        src_fi.GetValue(srcObj),
                        (object v) => target_fi.SetValue(targetObj, v));
                }
            }
        }

        public virtual object OnCreateTargetObj(object srcObj, Type srcType, Type targetType)
        {
            if (this.CreateTargetObj != null)
            {
                return this.CreateTargetObj(srcObj, srcType, targetType);
            }
            else
            {
                return Activator.CreateInstance(targetType);
            }
        }

        public virtual bool OnCanMapMembers(object srcObj, object targetObj)
        {
            if (this.CanMapMembers != null)
            {
                return this.CanMapMembers(srcObj, targetObj);
            }
            else
            {
                return targetObj != null;
            }
        }

        /// <summary>
        /// Returns whether a value was assigned. Equal types are assigned as is, null included.
        /// With differing types, a null value assigns nothing and returns false. Otherwise, if
        /// srcType differs from Types.GetGenericNullable(targetType), the value is mapped
        /// recursively through Map into a new or already recorded targetType object; if it equals
        /// it, the value is assigned unchanged.
        /// </summary>
        private bool SetValue(Type srcType, Type targetType, object value, Action<object> setValue)
        {
            if (srcType == targetType)
            {
                setValue(value);
                return true;
            }
            else if (value != null)
            {
                if (srcType != Types.GetGenericNullable(targetType))
                {
                    value = this.Map(value, null, srcType, targetType);
                }
                setValue(value);
                return true;
            }
            return false;
        }
    }
}
