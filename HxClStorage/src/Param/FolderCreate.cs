/*
 * Holds a folder name and an optional parent id, and turns the name into form key/value pairs for
 * creating a folder.
 */
using System;
using System.Collections.Generic;

namespace HxClStorage.Param
{
    public class FolderCreate
    {
        public FolderCreate( String sName )
            : this( sName, null )
        {
        }
        public FolderCreate( String sName, String sParentId )
        {
            Name = String.IsNullOrEmpty( sName ) ? "" : sName;
            // A null parent id becomes an empty string, so ParentId is never null.
            ParentId = String.IsNullOrEmpty( sParentId ) ? "" : sParentId;

            // Null and empty names both end up as "" here, so either one throws.
            if( String.IsNullOrEmpty( Name ) )
            {
                throw new Exception( "Invalid empty name for folder" );
            }
        }

        public String ParentId { get; protected set; }
        public String Name { get; protected set; }

        /// <summary>
        /// Builds a new list on each call that holds only the name pair.
        /// </summary>
        public virtual IList<KeyValuePair<String, String>> Form()
        {
            List<KeyValuePair<String, String>> lsForm = new List<KeyValuePair<String, String>>();

            lsForm.Add( new KeyValuePair<String, String>( "name", Name ) );

            return lsForm;
        }
    }
}
