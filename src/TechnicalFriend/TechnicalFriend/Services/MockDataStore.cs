/*
 * Serves a fixed in-memory list of eighteen topic menu items. The constructor builds the list
 * once. GetItemAsync filters that list by category, and GetItemsAsync hands back the whole list
 * wrapped in a completed task. Nothing reads from or writes to an outside source, so every
 * instance returns the same entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TechnicalFriend.Models;

namespace TechnicalFriend.Services
{
    public class MockDataStore : IDataStore<HomeMenuItem>
    {
        /// <summary>
        /// Both query methods read this list, and nothing in this class changes it after the
        /// constructor fills it.
        /// </summary>
        List<HomeMenuItem> items;

        public MockDataStore()
        {
            // These category strings are the exact values GetItemAsync matches on: "mobile",
            // "scripting", "programing" and "database".
            items = new List<HomeMenuItem> {
				new HomeMenuItem { Id = MenuItemType.Android, Title="Android", Category = "mobile" },
				new HomeMenuItem { Id = MenuItemType.AngularJs, Title="Angular JS", Category = "scripting" },
				new HomeMenuItem { Id = MenuItemType.Bootstrap, Title="Bootstrap", Category = "scripting"},
				new HomeMenuItem { Id = MenuItemType.C_Programming, Title="C Programming", Category = "programing" },
				new HomeMenuItem { Id = MenuItemType.C_Plus_Plus, Title="C++", Category = "programing" },
				new HomeMenuItem { Id = MenuItemType.C_Sharp, Title="C#", Category = "programing" },
				new HomeMenuItem { Id = MenuItemType.CSS, Title="CSS", Category = "scripting" },
				new HomeMenuItem { Id = MenuItemType.DB2, Title="DB2", Category = "database" },
				new HomeMenuItem { Id = MenuItemType.Design_Patterns, Title="Design Patterns", Category = "programing" },
				new HomeMenuItem { Id = MenuItemType.Hibernate, Title="Hibernate", Category = "programing" },
				new HomeMenuItem { Id = MenuItemType.HTML5, Title="HTML5", Category = "scripting" },
				new HomeMenuItem { Id = MenuItemType.JAVA, Title="JAVA", Category = "programing" },
                new HomeMenuItem { Id = MenuItemType.Javascript, Title="Javascript", Category = "scripting" },
                new HomeMenuItem { Id = MenuItemType.MVC, Title="MVC", Category = "programing" },
				new HomeMenuItem { Id = MenuItemType.MongoDB, Title="MongoDB", Category = "database" },
				new HomeMenuItem { Id = MenuItemType.Node_JS, Title="Node JS", Category = "scripting" },
				new HomeMenuItem { Id = MenuItemType.OOPS, Title="OOPS", Category = "programing" },
				new HomeMenuItem { Id = MenuItemType.SQL, Title="SQL", Category = "database" },
            };
        }

        public IEnumerable<HomeMenuItem> GetItemAsync(string category)
        {
            // The comparison is case-sensitive, so "Database" or null yields an empty sequence.
            // Because Where is lazy, the filter runs again each time the result is enumerated.
            return items.Where(s => s.Category == category);
        }

        public async Task<IEnumerable<HomeMenuItem>> GetItemsAsync(bool forceRefresh = false)
		{
			// Task.FromResult gives an already-completed task, so the await returns at once, and
			// forceRefresh has no effect here.
			return await Task.FromResult(items);
		}

    }
}
