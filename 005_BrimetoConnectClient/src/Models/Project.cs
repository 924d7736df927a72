using System;
using System.Collections.Generic;

namespace Brimeto.Connect.Client.Models
{
    /// <summary>
    /// A Connect project as the projects service lists it.
    /// </summary>
    public class Project
    {
        public string Identifier { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Location { get; set; }

        public string RootFolderIdentifier { get; set; }

        public bool IsDeleted { get; set; }

        public License License { get; set; }
    }

    public class License
    {
        public string Identifier { get; set; }

        public int Uses { get; set; }

        /// <summary>
        /// Nullable, so a license can carry no expiry at all.
        /// </summary>
        public DateTime? Expiry { get; set; }
    }

    public class Region
    {
        public string Location { get; set; }

        public string Origin { get; set; }

        public bool IsMaster { get; set; }

        public string Name { get; set; }

        public string Label { get; set; }

        public string Code { get; set; }
    }

    public class User
    {
        public string Id { get; set; }

        public string UserId { get; set; }

        public string Email { get; set; }
    }

    /// <summary>
    /// A file or folder of a project's file tree.
    /// </summary>
    public class FileEntry
    {
        public string Identifier { get; set; }

        /// <summary>
        /// Holds the Identifier of the containing folder entry; these links together make up the
        /// tree.
        /// </summary>
        public string ParentIdentifier { get; set; }

        public string Name { get; set; }

        public bool IsFolder { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// Non-nullable, so an entry that was never given a time holds DateTime.MinValue.
        /// </summary>
        public DateTime ModifiedOn { get; set; }
    }

    /// <summary>
    /// A todo (task) of a project.
    /// </summary>
    public class TodoEntry
    {
        public string Identifier { get; set; }

        public string Title { get; set; }

        public string Label { get; set; }

        public string Text { get; set; }

        public string Status { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// Starts as an empty list, so reading it needs no null check unless something assigns
        /// null.
        /// </summary>
        public List<string> FileIdentifiers { get; set; } = new List<string>();
    }
}
