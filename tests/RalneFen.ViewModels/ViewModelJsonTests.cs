/*
 * Checks how the client-context view models map to and from JSON with Newtonsoft. One test builds
 * a full context graph with nested products, features and menu items, then round-trips it. The
 * other shows that id and email are both required on a user, and that an empty context reads as
 * invalid. It also fixes the exact ToString summary text of a tenant.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using RalneFen.ViewModels;
using Xunit;

namespace RalneFen.Tests.RalneFenViewModels
{
    public class ViewModelJsonTests
    {
        [Fact]
        public void ClientContextRoundTripsThroughJson()
        {
            var menuItem = Guid.NewGuid();
            var context = new ClientContextViewModel
            {
                IsValid = true,
                User = new UserViewModel { Id = Guid.NewGuid(), Email = "a@b.nl", DisplayName = "A" },
                Tenant = new TenantViewModel { Id = Guid.NewGuid(), Name = "Installateur", Active = true },
                Products = new[]
                {
                    new ClientProductViewModel
                    {
                        Id = Guid.NewGuid(), Name = "ContentLAB", MainFeatureId = 4,
                        Features = new[] { new ClientFeatureViewModel { Id = Guid.NewGuid(), FeatureId = 4, Name = "Search", MenuItems = new[] { menuItem } } }
                    }
                }
            };

            var json = JsonConvert.SerializeObject(context);
            // The property is written in camelCase, so the JSON keys differ from the C# names.
            Assert.Contains("\"mainFeatureId\":4", json);
            var back = JsonConvert.DeserializeObject<ClientContextViewModel>(json);

            // The two graphs are compared through their ToString summaries rather than object by
            // object.
            Assert.Equal(context.ToString(), back.ToString());
            // Checks that the Guid three levels deep survives the round trip.
            Assert.Equal(menuItem, back.Products.Single().Features.Single().MenuItems.Single());
        }

        [Fact]
        public void RequiredKeysMustBePresentAndEmptyEmailIsLeftOutOfTheSummary()
        {
            // A user without an id fails, and the next line shows that a user without an email
            // fails as well.
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<UserViewModel>("{\"email\":\"a@b.nl\"}"));
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<UserViewModel>("{\"id\":\"" + Guid.NewGuid() + "\"}"));
            // An empty object still deserialises, and IsValid comes back false.
            var context = JsonConvert.DeserializeObject<ContextViewModel>("{}");
            Assert.False(context.IsValid);

            var id = Guid.NewGuid();
            // With no email set, the summary holds only id, active flag and name, in that order.
            Assert.Equal($"Id: {id}, Active: True, Name: T", new TenantViewModel { Id = id, Active = true, Name = "T" }.ToString());
            Assert.Contains("AdministratorEmail: x@y.nl", new TenantViewModel { Id = id, AdministratorEmail = "x@y.nl" }.ToString());
        }
    }
}
