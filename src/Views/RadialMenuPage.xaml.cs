/*
 * Builds a two-level radial menu of technology icons and turns a tap on a second-level icon into
 * navigation to a topic page. The constructor creates the view model and binds it to the page. It
 * fills the view model's MenuItems with four top-level items at the N, E, S and W compass
 * positions, each carrying its own ring of child items, then subscribes to the menu control's tap
 * events. A child tap is resolved from two positions, the parent's and the child's within its
 * ring, into a topic string and a display title, which go to a new MainView pushed on the
 * navigation stack. OnAppearing opens the menu after a short wait, guarded by the menu's IsOpened
 * flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Xamarin.Forms.RadialMenu.Enumerations.Enumerations;
using Xamarin.Forms.RadialMenu.Models;
using Label = Xamarin.Forms.Label;
using TechnicalFriend.ViewModels;

namespace TechnicalFriend.Views
{
    public partial class RadialMenuPage : ExtendedContentPage
    {
        /// <summary>
        /// Public, so other code can reach the same view model instance that serves as the page's
        /// BindingContext.
        /// </summary>
        public RadialMenuViewModel vm;
        public RadialMenuPage()
        {
            // Must run first because it loads the XAML and assigns the named Menu control, which
            // the event subscriptions further down dereference.
            InitializeComponent();
            vm = new RadialMenuViewModel();
            BindingContext = vm;

            // The Location of each top-level item and of each child is the key the ChildItemTapped
            // handler switches on. The positions set here and the string cases in that handler
            // must therefore change together; moving an item without updating the switch sends its
            // tap to a different topic or to none. Top-level icons are 38 units square and
            // children are 42.
            vm.MenuItems = new ObservableCollection<RadialMenuItem>()
            {
                new CustomizedItem()
                {
                    // This is the parent at N. Its eight children fill every compass point from N
                    // clockwise to Nw, and the handler maps them in that order to C Programming,
                    // C++, C#, JAVA, Python, Swift, Object Oriented Programming and MVC.
                    Source = "programing.png",
                    WidthRequest = 38,
                    HeightRequest = 38,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Location = RadialMenuLocation.N,
                    Title="",
                    ChildItems = new ObservableCollection<RadialMenuItem>()
                    {
                        new RadialMenuItem
                        {
                            // Example: tapping this child reports category "N" and item "N", which
                            // selects topic and title "C Programming".
                            Source = "c_programing.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.N
                        },
                        new RadialMenuItem
                        {
                            Source = "cpp.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.Ne
                        },
                        new RadialMenuItem
                        {
                            Source = "c_sharp.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.E
                        },
                        new RadialMenuItem
                        {
                            Source = "java.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.Se
                        },
                        new RadialMenuItem
                        {
                            Source = "python.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.S
                        },
                        new RadialMenuItem
                        {
                            Source = "swift.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.Sw
                        },
                        new RadialMenuItem
                        {
                            Source = "oops.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.W
                        },
                        new RadialMenuItem
                        {
                            Source = "mvc.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.Nw
                        },
                    }
                },
                new CustomizedItem()
                {
                    Source = "scripting.png",
                    WidthRequest = 38,
                    HeightRequest = 38,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Location = RadialMenuLocation.E,
                    Title="",
                    ChildItems = new ObservableCollection<RadialMenuItem>()
                    {
                        new RadialMenuItem
                        {
                            // This is the parent at E, which also has eight children on every
                            // point. This N child resolves to Angular. The Nw child reuses mvc.png
                            // and, like the Nw child of the N parent, resolves to topic "MVC".
                            Source = "angular.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.N
                        },
                        new RadialMenuItem
                        {
                            Source = "react.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.Ne
                        },
                        new RadialMenuItem
                        {
                            Source = "nodejs.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.E
                        },
                        new RadialMenuItem
                        {
                            Source = "typescript.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.Se
                        },
                        new RadialMenuItem
                        {
                            Source = "jquery.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.S
                        },
                        new RadialMenuItem
                        {
                            Source = "javascript.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.Sw
                        },
                        new RadialMenuItem
                        {
                            Source = "html.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.W
                        },
                        new RadialMenuItem
                        {
                            Source = "mvc.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.Nw
                        },
                    }
                },
                new CustomizedItem()
                {
                    Source = "database.png",
                    WidthRequest = 38,
                    HeightRequest = 38,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Location = RadialMenuLocation.S,
                    Title="",
                    ChildItems = new ObservableCollection<RadialMenuItem>()
                    {
                        new RadialMenuItem
                        {
                            // The parent at S has only three children, at N, E and S, and the
                            // handler lists only those three cases. A tap reported at any other
                            // position under this parent leaves topic empty, so no page is opened.
                            Source = "sql.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.N
                        },
                        new RadialMenuItem
                        {
                            Source = "mongoDB.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.E
                        },
                        new RadialMenuItem
                        {
                            Source = "db2.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.S
                        },
                    }
                },
                new CustomizedItem()
                {
                    Source = "mobile.png",
                    WidthRequest = 38,
                    HeightRequest = 38,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Location = RadialMenuLocation.W,
                    Title="",
                    ChildItems = new ObservableCollection<RadialMenuItem>()
                    {
                        new RadialMenuItem
                        {
                            // The parent at W has two children, at N and E. The E child shows
                            // swift.png and resolves to topic "Swift", the same topic and title as
                            // the Sw child under the N parent.
                            Source = "android.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.N
                        },
                        new RadialMenuItem
                        {
                            Source = "swift.png",
                            WidthRequest = 42,
                            HeightRequest = 42,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Location = RadialMenuLocation.E
                        }
                    }
                }
            };

            Menu.ItemTapped += (object sender, RadialMenuLocation location) =>
            {
                var selected = string.Empty;
                switch (location.ToString())
                {
                    case "N":
                        selected = string.Empty;
                        break;
                    case "E":
                        selected = string.Empty;
                        break;
                    case "S":
                        selected = string.Empty;
                        break;
                    case "W":
                        selected = string.Empty;
                        break;
                }

                if (!string.IsNullOrEmpty(selected))
                {
                    App.Category = selected;
                    Xamarin.Forms.Application.Current.MainPage = new MainView(selected, "");
                }
            }; 

            // The async lambda becomes an async void handler. The menu control does not wait for
            // the delay or the push, and an exception thrown after the first await is not returned
            // to the code that raised the event.
            Menu.ChildItemTapped += async (object sender, ChildItemTapped child) =>
            {
                // Both start empty. If topic is still empty after the switches, the parent/child
                // pair had no matching case, and the check at the end skips navigation.
                var topic = string.Empty;
                var title = string.Empty;

                // Enum ToString returns the member name, so RadialMenuLocation.Ne becomes "Ne".
                // The case labels must match that spelling exactly, including letter case.
                var category = child.Parent.Location.ToString();
                var item = child.ItemTapped.ToString();

                // The outer switch picks the parent ring by its position and the inner switch
                // picks the child within that ring. Example: parent at E with child at Se sets
                // both topic and title to "TypeScript".
                switch (category)
                {
                    case "N":
                        switch (item)
                        {
                            case "N":
                                topic = "C Programming";
                                title = "C Programming";
                                break;
                            case "Ne":
                                // Topic and title can differ: topic becomes MainView's first
                                // argument and title its second. Here the pair is "C-Plus-Plus"
                                // and "C++".
                                topic = "C-Plus-Plus";
                                title = "C++";
                                break;
                            case "E":
                                // Topic is "C" while the title shown is "C#". The two values are
                                // passed separately, so editing the title leaves the topic
                                // unchanged.
                                topic = "C";
                                title = "C#";
                                break;
                            case "Se":
                                topic = "JAVA";
                                title = "JAVA";
                                break;
                            case "S":
                                topic = "Python";
                                title = "Python";
                                break;
                            case "Sw":
                                topic = "Swift";
                                title = "Swift";
                                break;
                            case "W":
                                topic = "Object Oriented Programming";
                                title = "Object Oriented Programming";
                                break;
                            case "Nw":
                                topic = "MVC";
                                title = "MVC";
                                break;
                        }
                        break;
                    case "E":
                        switch (item)
                        {
                            case "N":
                                topic = "Angular";
                                title = "Angular";
                                break;
                            case "Ne":
                                topic = "React";
                                title = "React";
                                break;
                            case "E":
                                topic = "Node JS";
                                title = "Node JS";
                                break;
                            case "Se":
                                topic = "TypeScript";
                                title = "TypeScript";
                                break;
                            case "S":
                                topic = "jQuery";
                                title = "jQuery";
                                break;
                            case "Sw":
                                topic = "Javascript";
                                title = "Javascript";
                                break;
                            case "W":
                                topic = "HTML5";
                                title = "HTML5";
                                break;
                            case "Nw":
                                topic = "MVC";
                                title = "MVC";
                                break;
                        }
                        break;
                    case "S":
                        switch (item)
                        {
                            case "N":
                                // Topic is lowercase "sql" while the title is "SQL". The "android"
                                // and "db2" entries below follow the same lowercase-topic pattern.
                                topic = "sql";
                                title = "SQL";
                                break;
                            case "E":
                                topic = "MongoDB";
                                title = "MongoDB";
                                break;
                            case "S":
                                topic = "db2";
                                title = "DB2";
                                break;
                        }
                        break;
                    case "W":
                        switch (item)
                        {
                            case "N":
                                topic = "android";
                                title = "Android";
                                break;
                            case "E":
                                topic = "Swift";
                                title = "Swift";
                                break;
                        }
                        break; 
                }

                // The guard covers pairs with no case, for example a parent at S with a child at
                // Ne. When a topic was found, the push waits 200 ms after the handler starts
                // instead of running at once.
                if (!string.IsNullOrEmpty(topic)) { 
                    await Task.Delay(200);
                    // PushAsync needs this page to be hosted in a NavigationPage. Each qualifying
                    // tap pushes a new MainView, so two taps in quick succession stack two pages.
                    await Navigation.PushAsync(new MainView(topic, title));
                }
            };
        }

        /// <summary>
        /// As an async void override, the framework does not wait for the delay or the opening. The
        /// page is shown first and the menu opens about half a second later.
        /// </summary>
        protected override async void OnAppearing()
        {
            if(!Menu.IsOpened)
            {
                // The flag is set before the first await. A second OnAppearing that arrives during
                // the 500 ms wait therefore finds it true and does not start another open.
                Menu.IsOpened = true;
                // base.OnAppearing is reached only on this branch, when IsOpened was false on
                // entry.
                base.OnAppearing();
                await Task.Delay(500);
                // OpenMenu is awaited, so the method finishes only after the open task the menu
                // returns has completed.
                await Menu.OpenMenu();
            }
           
        }
    }
}
