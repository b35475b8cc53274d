/*
 * Assembles an application from an XML description: LoadXml must run first, and every other step
 * reads the loaded document. LoadVisualComponents and LoadBusinessComponents turn each component
 * element into a record whose instance comes from the single public class in the named assembly
 * that implements the requested interface. All records share one name-keyed dictionary.
 * WireUpComponents then reads that dictionary to attach consumer methods to producer events by
 * reflection, so it must run after both load steps.
 */
using System;
using System.Collections.Generic;
using Cx.Interfaces;
using System.Xml.Linq;
using System.Reflection;
using System.Linq;

namespace Cx
{
    public class CxApp
    {
        /// <summary>
        /// Keyed by the XML Name attribute; a repeated name makes Dictionary.Add throw.
        /// </summary>
        protected Dictionary<string, CxComponent> components;
        /// <summary>
        /// Visual components only, in document order.
        /// </summary>
        protected List<ICxVisualComponent> visCompList;
        protected XDocument xdoc;

        public List<ICxVisualComponent> VisualComponents
        {
            get
            {
                return visCompList;
            }
        }
        
       
        public CxApp()
        {
            components = new Dictionary<string, CxComponent>();
            visCompList = new List<ICxVisualComponent>();
        }

        public void LoadXml(string filename)
        {
            xdoc = XDocument.Load(filename);
        }

        
        public void LoadVisualComponents()
        {
            // The query is deferred and runs inside the loop below; a missing attribute makes
            // .Value throw a NullReferenceException there.
            IEnumerable<CxVisualComponent> visuals = xdoc.Root.Elements("Components").Elements("VisualComponent")
                .Select(el => new CxVisualComponent()
                {
                    Name = el.Attribute("Name").Value,
                    Assembly = el.Attribute("Assembly").Value,
                    Location = el.Attribute("Location").Value
                });

            foreach (CxVisualComponent vc in visuals)
            {                
                ICxComponentClass ci = AcquireComponent(vc.Assembly, typeof(ICxVisualComponentClass));
                vc.Instance = ci;
                vc.Type = ci.GetType();
                // This is added before the list entry, so a duplicate name throws before the
                // component reaches visCompList; components loaded earlier stay registered.
                components.Add(vc.Name, vc);
                visCompList.Add(vc);
            }
        }
        

        public void LoadBusinessComponents()
        {
            IEnumerable<CxBusinessComponent> businesses = xdoc.Root.Elements("Components").Elements("BusinessComponent")
                .Select(el => new CxBusinessComponent()
                {
                    Name = el.Attribute("Name").Value,
                    Assembly = el.Attribute("Assembly").Value
                });

            foreach (CxBusinessComponent bc in businesses)
            {
                ICxComponentClass ci = AcquireComponent(bc.Assembly, typeof(ICxBusinessComponentClass));
                bc.Instance = ci;
                bc.Type = ci.GetType();
                components.Add(bc.Name, bc);
            }
        }

        public void WireUpComponents()
        {
            // Producer has the form "Component.field…Event" and Consumer "Component.Method".
            var wireups = xdoc.Root.Elements("Wireups").Elements("WireUp")
                .Select(el => new { Producer = el.Attribute("Producer").Value, Consumer = el.Attribute("Consumer").Value });

            foreach (var wireup in wireups)
            {
                WireUp(wireup.Producer, wireup.Consumer);
            }
        }

        

        /// <summary>
        /// Example: producer "Form.button.Click" with consumer "Logic.OnClick" reads Form's button
        /// field, finds its Click event, and adds a handler calling OnClick on Logic's instance.
        /// </summary>
        protected void WireUp(string producer, string consumer)
        {
            object producerTarget = GetProducerTarget(producer);
            object consumerInstance = GetConsumerComponent(consumer).Instance;

            EventInfo ei = GetEventInfo(producer);
            MethodInfo mi = GetMethodInfo(consumer);

            // Throws if the event or method was not found or the method's signature does not fit
            // the event's handler type.
            Delegate del = Delegate.CreateDelegate(ei.EventHandlerType, consumerInstance, mi);
            ei.AddEventHandler(producerTarget, del);
        }

        protected object GetProducerTarget(string producer)
        {
            string[] parts = producer.Split('.');
            object target = components[parts[0]].Instance;
            target = DrillInto(target, parts);
            return target;
        }

        protected CxComponent GetConsumerComponent(string consumer)
        {
            string[] parts = consumer.Split('.');
            CxComponent consumerComponent = components[parts[0]];
            return consumerComponent;
        }

        protected EventInfo GetEventInfo(string producer)
        {
            // Repeats the field walk of GetProducerTarget so the event is looked up on the same
            // object.
            string[] parts = producer.Split('.');
            object target = components[parts[0]].Instance;
            target = DrillInto(target, parts);
            EventInfo ei = target.GetType().GetEvent(parts[parts.Length-1]);
            return ei;
        }
                

        protected MethodInfo GetMethodInfo(string consumer)
        {
            // Only the first two segments are used; any further segments are ignored.
            string[] consumerParts = consumer.Split('.');
            Type ct = components[consumerParts[0]].Type;

            // Overloads with this name make GetMethod throw AmbiguousMatchException.
            MethodInfo mi = ct.GetMethod(consumerParts[1], BindingFlags.Instance | BindingFlags.Public
                | BindingFlags.NonPublic | BindingFlags.Static);
            return mi;
        }

        /// <summary>
        /// Segment 0 names the component and the last segment names the event, so only the middle
        /// segments are read as field names. For "A.b.c.E" it reads field b, then c on that value;
        /// with two segments the object comes back unchanged.
        /// </summary>
        protected object DrillInto(object obj, string[] parts)
        {
            int i = 1;
            while (i < (parts.Length-1))
            {
                // Only fields are searched, not properties; an unknown name yields null and the
                // chained GetValue throws.
                obj = obj.GetType().GetField(parts[i], BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic).GetValue(obj);
                i++;
            }
            return obj;
        }
        

        protected virtual ICxComponentClass AcquireComponent(string assyPath, Type componentType)
        {
            Assembly assy = Assembly.LoadFrom(assyPath);

            Type implementorType = FindImplementor(assy, componentType);

            return InstantiateComponent(implementorType);
        }
        

        protected virtual Type FindImplementor(Assembly assy, Type targetInterface)
        {
            // GetInterfaces also lists inherited interfaces, so a class implementing a derived
            // interface matches too; nested classes fail IsPublic.
            var types = from classType in assy.GetTypes().Where(classType => classType.IsClass 
                                                                        && classType.IsPublic)
                        from classInterface in classType.GetInterfaces()
                        where classInterface == targetInterface
                        select classType;

            // Exactly one implementing class is accepted.
            if (types.Count() == 0)
                throw new CxException("Expected assembly " + assy.FullName + " to have one class implementing " + targetInterface.Name);

                if (types.Count() > 1)
                  throw new CxException("Expected assembly " + assy.FullName + " to have one and only one class implementing " + targetInterface.Name);

            return types.ElementAt(0);            
        }

        protected virtual ICxComponentClass InstantiateComponent(Type t)
        {
            // Needs a public parameterless constructor, and the type must implement
            // ICxComponentClass or the cast throws.
            return (ICxComponentClass)Activator.CreateInstance(t);
        }
    }
}
