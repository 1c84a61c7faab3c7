/*
 * Represents a role with a name, description, lists of users and nested roles, and flags that pick
 * its tree icon. Unlike the other types here, it raises no change events.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace ThreatModeling.Info
{
   [TmTreeViewInclude(NodeImageIndex.None, NodeType.Object, typeof(Role))]
	public class Role : TMBaseObject
	{
      protected string _Name;
      protected string _Description;
      /// <summary>
      /// Users and Roles are plain ArrayLists, so additions are not tracked.
      /// </summary>
      protected ArrayList _Users = new ArrayList();
      protected ArrayList _Roles = new ArrayList();
      protected bool _AdminRole = false;
      protected bool _ReadOnly = false;
      protected bool _ReadWrite = false;
      protected bool _LocalAdmin = false;

      public Role()
      {
      }

      public Role(string Name, string Description)
      {
         _Name = string.Copy(Name);
         _Description = string.Copy(Description);
      }

      public string Name
      {
         get { return _Name; }
         // string.Copy rejects null, so assigning null throws ArgumentNullException; the
         // constructor has the same rule.
         set { _Name = string.Copy(value); }
      }

      public string Description
      {
         get { return _Description; }
         set { _Description = string.Copy(value); }
      }

      public bool IsAdminRole
      {
         get { return _AdminRole; }
         set { _AdminRole = value; }
      }
      public bool IsReadOnlyRole
      {
         get { return _ReadOnly; }
         set { _ReadOnly = value; }
      }
      public bool IsReadWriteRole
      {
         get { return _ReadWrite; }
         set { _ReadWrite = value; }
      }

      [TmTreeViewInclude(NodeImageIndex.None, NodeType.NodelessArray, typeof(User))]
      public ArrayList Users { get { return _Users; } }
      [TmTreeViewInclude(NodeImageIndex.None, NodeType.NodelessArray, typeof(Role))]
      public ArrayList Roles { get { return _Roles; } }
   
      /// <summary>
      /// Shows the description rather than the name, with null shown as empty, truncated to maxlen
      /// characters.
      /// </summary>
      public override string GetSingleLineDisplayName(int maxlen)
      {
         string s = _Description == null ? string.Empty : string.Copy(_Description);
         if(s.Length>maxlen) s = s.Substring(0,maxlen);
         return s;
      }
      /// <summary>
      /// Flags are checked in a fixed priority, so a role marked both admin and read-only gets
      /// GlobalAdminRole, and a role with no flag set gets None.
      /// </summary>
      public override NodeImageIndex GetImageIndex()
      {
         if(_AdminRole) return NodeImageIndex.GlobalAdminRole;
         if(_ReadOnly) return NodeImageIndex.ReadOnlyRole;
         if(_ReadWrite) return NodeImageIndex.ReadWriteRole;
         if(_LocalAdmin) return NodeImageIndex.LocalAdminRole;
         return NodeImageIndex.None;
      }
      public void AddUser(User user)
      {
         _Users.Add(user);
      }
      public void RemoveUser(User user)
      {
         _Users.Remove(user);
      }
   }
}
