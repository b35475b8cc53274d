/*
 * The record shared by all components: name, assembly path, instance and type.
 */
using System;
using Cx.Interfaces;

namespace Cx
{
    public class CxComponent : ICxComponent
    {
        public string Name { get; set; }
        public string Assembly { get; set; }        
        public Type Type { get; set; }
        public ICxComponentClass Instance { get; set; }
    }
}
