/*
 * A set of unique tag strings owned by a device that tells the device when the set changes. Add,
 * Remove and Reset snapshot the set with Clone before changing it. TriggerTagsChanged then passes
 * that snapshot to the device, but only if a device is attached, no update scope is open and the
 * contents really differ. BeginUpdate opens a scope that holds back these events and fires one on
 * dispose against the set as it was when the scope opened. TagsPropertyByte also resets the
 * PropertyByte of properties that refer to removed tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
   public class Tags : IEnumerable<string>
   {
      /// <summary>
      /// Flag values so a device can tell which tag set raised the change event: 1 for normal tags,
      /// 2 for read-only tags, and 0 for none.
      /// </summary>
      [Flags]
      public enum TagsType
      {
         Invalid       = 0,
         Tags          = 1 << 0,
         ReadOnlyTags  = 1 << 1
      }

      readonly TagsType                m_TagsType;
      readonly Device                  m_Device;
      readonly HashSet<string>         m_Tags = new HashSet<string>();

      /// <summary>
      /// Depth of open update scopes. While it is above zero, change events are held back, and
      /// nested scopes add to it.
      /// </summary>
      int m_BeginUpdateCount;

      internal Tags(Device device, TagsType tagsType)
      {
         m_Device = device;
         m_TagsType = tagsType;
      }

      /// <summary>
      /// Tags are trimmed and empty results dropped, e.g. " a " adds "a". At most one event is
      /// raised for the whole call, and only if something new was added.
      /// </summary>
      public Tags Add(params string[] tags)
      {
         bool addedHashSetTags = false;
         var oldTags = Clone();
         foreach (var tag in tags
             .Select(x => x.Trim())
             .Where(x => x.IsNotNullOrEmpty()))
         {
            if (!m_Tags.Contains(tag))
            {
               m_Tags.Add(tag);
               addedHashSetTags = true;
            }
         }

         if (addedHashSetTags)
            TriggerTagsChanged(oldTags);

         return this;
      }

      internal BeginUpdateDisposer BeginUpdate()
      {
         return new BeginUpdateDisposer(this);
      }

      internal Tags Clone()
      {
         var clone = new Tags(m_Device, m_TagsType);
         foreach (var tag in m_Tags)
            clone.m_Tags.Add(tag);

         return clone;
      }

      /// <summary>
      /// Returns true only if every given tag is present, so an empty argument list returns true.
      /// </summary>
      internal bool Contains(params string[] tags)
      {
         return tags.All(x => m_Tags.Contains(x));
      }

      /// <summary>
      /// Tags are matched exactly, without trimming. The derived result can set anyChange even when
      /// the set is unchanged, but TriggerTagsChanged still compares the sets, so no event follows
      /// in that case.
      /// </summary>
      public void Remove(params string[] tags)
      {
         bool anyChange = false;
         var oldTags = Clone();

         foreach (var tag in tags)
            anyChange |= m_Tags.Remove(tag);

         anyChange |= RemoveInDerived(tags);

         if (anyChange)
            TriggerTagsChanged(oldTags);
      }

      public void Update(bool isAdd, params string[] tags)
      {
         if (isAdd) Add(tags);
         else Remove(tags);
      }

      /// <summary>
      /// Replaces the whole set with the given one. The inner Add raises no event of its own; the
      /// final trigger compares against the set before clearing.
      /// </summary>
      internal void Reset(Tags tags)
      {
         var oldTags = Clone();

         m_BeginUpdateCount++;
         try
         {
            m_Tags.Clear();
            Add(tags.m_Tags.ToArray());
         }
         finally
         {
            m_BeginUpdateCount--;
         }

         TriggerTagsChanged(oldTags);
      }

      /// <summary>
      /// Hook for derived sets to act on removed tags; its result marks whether anything changed.
      /// </summary>
      protected virtual bool RemoveInDerived(string[] tags)
      {
         return false;
      }

      /// <summary>
      /// returns an enumerator that iterates through collection of tags
      /// </summary>
      /// <returns>enumerator for the tags</returns>
      public IEnumerator<string> GetEnumerator()
      {
         return m_Tags.GetEnumerator();
      }

      /// <summary>
      /// returns an enumerator that iterates through collection of tags
      /// </summary>
      /// <returns>enumerator for the tags</returns>
      IEnumerator IEnumerable.GetEnumerator()
      {
         return this.GetEnumerator();
      }

      /// <summary>
      /// With a device attached, returns the symmetric difference, e.g. old {a,b} and new {b,c}
      /// give a then c. Without a device it returns nothing.
      /// </summary>
      private IEnumerable<string> GetChangedTags(Tags oldTags)
      {
         if (m_Device != null && !m_Tags.SetEquals(oldTags))
         {
            return m_Tags.Except(oldTags).Concat(oldTags.Except(m_Tags));
         }
         else
         {
            return new string[0];
         }
      }

      private void TriggerTagsChanged(Tags oldTags)
      {
         // All three conditions must hold. Reset calls this after lowering its counter, so an
         // outer BeginUpdate scope still holds back the event.
         if (m_Device != null && m_BeginUpdateCount == 0 && !m_Tags.SetEquals(oldTags))
         {
            m_Device.TriggerTagsChanged(m_TagsType, oldTags);
         }
      }

      /// <summary>
      /// Scope object returned by BeginUpdate. Dispose it, e.g. in a using block, to close the
      /// scope; nested scopes only fire when the outermost one closes with an actual change.
      /// </summary>
      internal class BeginUpdateDisposer : IDisposable
      {
         readonly Tags  m_Tags;
         readonly Tags  m_TagsMemento;

         internal BeginUpdateDisposer(Tags tags)
         {
            m_Tags = tags;
            m_TagsMemento = CreateTagsMemento();
            // The snapshot is taken before the counter goes up, so the event on dispose covers
            // every change made inside the scope.
            m_Tags.m_BeginUpdateCount++;
         }

         public void Dispose()
         {
            // Lowers the counter before triggering. An inner scope's dispose leaves it above zero
            // and raises nothing.
            m_Tags.m_BeginUpdateCount--;
            m_Tags.TriggerTagsChanged(m_TagsMemento);
         }

         internal IEnumerable<string> GetChangedTags()
         {
            return m_Tags.GetChangedTags(m_TagsMemento);
         }

         private Tags CreateTagsMemento()
         {
            return m_Tags.Clone();
         }
      }

      internal int Count
      {
         get { return m_Tags.Count; }
      }

      protected Device Device
      {
         get { return m_Device; }
      }
   }

   internal class TagsPropertyByte : Tags
   {
      internal TagsPropertyByte(Device device, TagsType tagsType)
          : base(device, tagsType)
      {
      }

      /// <summary>
      /// For each property, it finds the first removed tag that is in its ';'-separated tag list or
      /// anywhere in its tag expression text, then sets PropertyByte to Visible. The expression
      /// test is a substring match, e.g. tag "A" also matches an expression that contains "AB".
      /// </summary>
      protected override bool RemoveInDerived(string[] tags)
      {
         bool isRemoved = false;

         foreach (var prop in this.Device.ParameterSetProperties.GetAll<IProperty>())
         {
            var propTags = prop.Tags.Split(';');
            var tagExpression = prop.TagExpressionParser.Expression;
            foreach (var tag in tags)
               if (propTags.Any(x => x == tag) || tagExpression.Contains(tag))
               {
                  prop.PropertyByte = PropertyByteProperties.Visible;
                  isRemoved = true;
                  break;
               }
         }

         return isRemoved;
      }
   }
}
