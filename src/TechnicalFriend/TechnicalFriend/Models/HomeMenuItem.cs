/*
 * Defines the topic identifiers and the menu entry type that the data store hands out. Each enum
 * member carries a Description attribute with a display form of its name. HomeMenuItem pairs one
 * identifier with a title and a category string, and MockDataStore filters on that category.
 */
using System;
using System.ComponentModel;

namespace TechnicalFriend
{
    public enum MenuItemType
    {
        /// <summary>
        /// A display form is needed because member names cannot contain characters such as '+', '#'
        /// or spaces; for example, C_Plus_Plus carries "C++".
        /// </summary>
        [Description("Android")]
        Android,

        [Description("Angular JS")]
        AngularJs,

        [Description("Bootstrap")]
        Bootstrap,

        [Description("C Programming")]
        C_Programming,

        [Description("C++")]
        C_Plus_Plus,

        [Description("C#")]
        C_Sharp,

        [Description("CSS")]
        CSS,

        [Description("DB2")]
        DB2,

        [Description("Design Patterns")]
        Design_Patterns,

        [Description("Hibernate")]
        Hibernate,

        [Description("HTML5")]
        HTML5,

        [Description("JAVA")]
        JAVA,

        [Description("Javascript")]
        Javascript,

        [Description("jQuery")]
        jquery,

        [Description("MVC")]
        MVC,

        [Description("MongoDB")]
        MongoDB,

        [Description("Node JS")]
        Node_JS,

        [Description("Object Oriented Programming")]
        OOPS,

        [Description("SQL")]
        SQL
    }
}

namespace TechnicalFriend.Models
{
    public class HomeMenuItem
    {
        public MenuItemType Id { get; set; }

        public string Title { get; set; }

        public string Category { get; set; }
    }
}
