/*
 * Concrete Mapper over a TypeMappings instance given at construction; null is rejected.
 */
using System;

namespace Calnotor.BO.Core.DTO
{
    public class SimpleMapper : Mapper
    {
        public SimpleMapper(TypeMappings mappings)
        {
            this.Mappings = mappings ?? throw new ArgumentNullException(nameof(mappings));
        }

        public override TypeMappings Mappings { get; }
    }
}
