/*
 * Model record sent and received by the model calls. DeletedTime is nullable, so a model with no
 * deletion time leaves it null.
 */
using System;

namespace Autodesk.C4R.Management.Client.Model
{
    public class ModelInfo
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string LogicalPath { get; set; }
        public string LastUserEdited { get; set; }
        public DateTime LastTimeModified { get; set; }
        public string[] Users { get; set; }
        public DateTime? DeletedTime { get; set; }
    }
}
