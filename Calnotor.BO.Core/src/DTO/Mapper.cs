/*
 * Abstract mapper that hands every Map call to the TypeMappings supplied by a subclass. It passes
 * itself along with the source, target and types. It also keeps its own registry of
 * source-to-target pairs through FindMappedObj and AddMappedObj, and offers OnMissingTypeMapping
 * as an overridable hook.
 */
using System;
using System.Collections.Generic;
using Calnotor.Common;

namespace Calnotor.BO.Core.DTO
{
    public abstract class Mapper
    {
        private readonly Dictionary<object, object> MappedObjects = new Dictionary<object, object>();

        public abstract TypeMappings Mappings { get; }

        /// <summary>
        /// Linear scan with Equals. When nothing matches, targetObj is set to null and false is
        /// returned.
        /// </summary>
        public bool FindMappedObj(object srcObj, out object targetObj)
        {
            if (srcObj == null)
            {
                throw new ArgumentNullException(nameof(srcObj));
            }

            foreach (var kv in this.MappedObjects)
            {
                if (srcObj.Equals(kv.Key))
                {
                    targetObj = kv.Value;
                    return true;
                }
            }

            targetObj = null;
            return false;
        }

        public void AddMappedObj(object srcObj, object targetObj)
        {
            if (srcObj == null)
            {
                throw new ArgumentNullException(nameof(srcObj));
            }

            // The indexer replaces an existing pair for an equal source instead of throwing.
            this.MappedObjects[srcObj] = targetObj;
        }

        /// <summary>
        /// The default result is null; subclasses override this to supply a value.
        /// </summary>
        public virtual object OnMissingTypeMapping(object srcObj, object targetObj, Type srcType, Type targetType, MemberMappingArgs memberArgs)
        {
            // keine Exception werfen falls Member nicht vorhanden ist.

            return null;
        }

        public TTarget Map<TTarget>(object srcObj)
            where TTarget : class
        {
            // A null source returns null without consulting the mappings.
            if (srcObj != null)
            {
                return (TTarget)this.Map(srcObj, null, srcObj.GetType(), typeof(TTarget));
            }
            return null;
        }

        public TTarget Map<TSource, TTarget>(TSource srcObj, TTarget targetObj = null)
            where TTarget : class
        {
            // The source type is the static TSource, not the runtime type of srcObj.
            return (TTarget)this.Map(srcObj, targetObj, typeof(TSource), typeof(TTarget));
        }

        public object Map(object srcObj, Type targetType)
        {
            return this.Map(srcObj, null, srcObj.GetType(), targetType);
        }

        public object Map(object srcObj, object targetObj, Type srcType, Type targetType)
        {
            // memberArgs starts as null for a top-level call.
            return this.Mappings.Map(this, srcObj, targetObj, srcType, targetType, null);
        }
    }
}
