/*
 * Groups a sync run's write tasks into create, update, delete and unchanged lists, with a
 * ContinueSync flag alongside.
 */
using System.Collections.Generic;
using System.Linq;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Writer
{
    public record PreparedWriteTasks
    {
        #region constructors

        /// <summary>
        /// All four lists start empty, and AllTasks and Any need them to stay non-null.
        /// </summary>
        public PreparedWriteTasks()
        {
            UnchangedTasks = new List<IWriteTask>();
            CreateTasks = new List<IWriteTask>();
            UpdateTasks = new List<IWriteTask>();
            DeleteTasks = new List<IWriteTask>();
        }

        #endregion

        #region public Properties

        public bool ContinueSync { get; set; }

        public List<IWriteTask>? CreateTasks { get; set; }

        public List<IWriteTask>? UnchangedTasks { get; set; }
        
        public List<IWriteTask>? UpdateTasks { get; set; }

        public List<IWriteTask>? DeleteTasks { get; set; }

        /// <summary>
        /// Union drops duplicate tasks and is re-evaluated on each enumeration. It yields create,
        /// update, delete, then unchanged tasks.
        /// </summary>
        public IEnumerable<IWriteTask> AllTasks => CreateTasks.Union(UpdateTasks).Union(DeleteTasks).Union(UnchangedTasks);

        #endregion

        public bool Any()
        {
            return CreateTasks.Any() || UpdateTasks.Any() || DeleteTasks.Any() || UnchangedTasks.Any();
        }
    }
}
