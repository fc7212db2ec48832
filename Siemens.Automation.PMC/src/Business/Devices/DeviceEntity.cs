/*
 * Holds device data in mutable objects built by fluent chaining: each With method sets one
 * property and returns the same instance, so calls can follow the constructor in any order. A
 * device owns a list of components, and each component can carry a product and a sequence of logs.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class Component
    {
        public Component(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Stays null until WithProduct is called, since the constructor sets only Name.
        /// </summary>
        public Product Product { get; private set; }

        public IEnumerable<Log> Logs { get; private set; }

        public string Name { get; private set; }

        public Component WithProduct(Product product)
        {
            Product = product;
            return this;
        }

        /// <summary>
        /// Keeps the sequence as given, without enumerating or copying it, so later changes to its
        /// source show through.
        /// </summary>
        public Component WithLogs(IEnumerable<Log> logs)
        {
            Logs = logs;
            return this;
        }

        public class Log
        {
            public string Kind { get; private set; }

            public int Chunk { get; private set; }

            public Log (string kind, int chunk)
            {
                Kind = kind;
                Chunk = chunk;
            }

            /// <summary>
            /// Changes this log in place rather than returning a new one.
            /// </summary>
            public Log WithChunk (int chunk)
            {
                Chunk = chunk;
                return this;
            }
        }
    }

    public class DeviceEntity
    {
        public DeviceEntity(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        public string LocationIdentidier { get; private set; }

        public string PlantIdentifier { get; private set; }

        public List<Component> Components { get; private set; }

        public DeviceEntity WithAddress (string address)
        {
            Address = address;
            return this;
        }

        public DeviceEntity WithLocationIdentifier (string locationId)
        {
            LocationIdentidier = locationId;
            return this;
        }

        public DeviceEntity WithPlantIdentifier (string plantId)
        {
            PlantIdentifier = plantId;
            return this;
        }

        /// <summary>
        /// Stores the caller's list by reference, so adding to that list later also changes this
        /// device's components.
        /// </summary>
        public DeviceEntity WithComponents (List<Component> components)
        {
            Components = components;
            return this;
        }
    }
}
