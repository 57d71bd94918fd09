/*
 * Entity linking a User, through the required UserId, to an Active flag. ToString appends its own
 * properties after the Id that the Model base builder already writes.
 */
namespace RalneFen.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using RalneFen.Core;

    public class ApplicationUser : Model
    {
        public bool Active { get; set; }

        /// <summary>
        /// ForeignKey names UserId as the key property behind this navigation.
        /// </summary>
        [ForeignKey("UserId")]
        public User User { get; set; }

        [Required]
        public System.Guid UserId { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Active), this.Active)
                .AppendProperty(nameof(this.User), this.User)
                .AppendProperty(nameof(this.UserId), this.UserId)
                .ToString();
        }
    }
}
