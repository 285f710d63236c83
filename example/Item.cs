/*
 * An entity with a numeric key and a name that validation requires.
 */
namespace Example
{
    using System.ComponentModel.DataAnnotations;
    using Core.DAL.Interfaces;

    public class Item : IEntity
    {
        public long Id { get; set; }

        [Required]
        public string Name { get; set; }
    }
}
