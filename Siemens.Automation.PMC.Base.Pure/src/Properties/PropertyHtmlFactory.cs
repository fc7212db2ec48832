/*
 * Renders the properties of a PropertyGrid's selected object as an HTML table. A private
 * constructor collects rows into per-category lists. It walks property descriptors recursively
 * when the object is a PropertyRoot and reflects over the object's public properties otherwise.
 * ToHtmlTable then writes those lists, sorted by category name, into the builder that HtmlText
 * returns, so the lists must be filled before the table is written. Category names, parameter
 * names and values are HTML-escaped before output.
 */
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading;

namespace Siemens.Automation.PMC.Base.Properties
{
    [SuppressMessage("Microsoft.Design", "CA1049:TypesThatOwnNativeResourcesShouldBeDisposable")]
    public class PropertyHtmlFactory
    {
        #region Types
        /// <summary>
        /// One table row. Level 1 is top level and each nested folder adds one. IsFolder marks a
        /// row that only heads its child rows and has an empty value.
        /// </summary>
        private class Parameter
        {
            public string ParameterName { get; set; }
            public string ParameterValue { get; set; }
            public int ParameterLevel { get; set; }
            public bool IsFolder { get; set; }

            public Parameter(string name, string value, int level, bool isFolder)
            {
                ParameterName = name;
                ParameterValue = value;
                ParameterLevel = level;
                IsFolder = isFolder;
            }
        }

        /// <summary>
        /// Pairs a category name with its rows so categories can be sorted by name before output.
        /// </summary>
        private class Category
        {
            public string Name { get; set; }
            public List<Parameter> Parameters { get; set; }

            public Category(string name, List<Parameter> parameters)
            {
                Name = name;
                Parameters = parameters;
            }
        }

        /// <summary>
        /// Minimal context handed to type converters. It carries only the instance and its
        /// descriptor, offers no container or services, and reports from OnComponentChanging that
        /// the component may not be changed.
        /// </summary>
        private class TypeDescriptorContext : ITypeDescriptorContext
        {
            private object instance;
            private PropertyDescriptor propertyDescriptor;
            #region ITypeDescriptorContext Members

            public IContainer Container
            {
                get { return null; }
            }

            public object Instance
            {
                get
                {
                    return instance;
                }
                set
                {
                    instance = value;
                }
            }

            public void OnComponentChanged()
            {
            }

            public bool OnComponentChanging()
            {
                return false;
            }

            public PropertyDescriptor PropertyDescriptor
            {
                get
                {
                    return propertyDescriptor;
                }
                set
                {
                    propertyDescriptor = value;
                }
            }

            #endregion

            #region IServiceProvider Members

            public object GetService(Type serviceType)
            {
                return null;
            }

            #endregion
        }

        private class CategoryComparer : IComparer<PropertyHtmlFactory.Category>
        {
            #region IComparer<Category> Members

            /// <summary>
            /// Orders categories with string.CompareTo, which is culture-sensitive. The empty
            /// category used for reflected properties without a descriptor sorts first.
            /// </summary>
            public int Compare(PropertyHtmlFactory.Category x, PropertyHtmlFactory.Category y)
            {
                return x.Name.CompareTo(y.Name);
            }

            #endregion
        }

        private class ParameterComparer : IComparer<PropertyHtmlFactory.Parameter>
        {
            #region IComparer<Parameter> Members

            public int Compare(PropertyHtmlFactory.Parameter x, PropertyHtmlFactory.Parameter y)
            {
                return x.ParameterName.CompareTo(y.ParameterName);
            }

            #endregion
        }
        #endregion Types

        #region Constants
        private const string c_PageFrame =
    "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\"http://www.w3.org/TR/xhtml1/DTD/"
    + "xhtml1-transitional.dtd\">\r\n"
    + "<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n"
    + "<head>\r\n"
    + "    <title>Untitled Page</title>\r\n"
    + "</head>\r\n"
    + "<body>\r\n"
    + " %%Content%%\r\n"
    + "</body>\r\n"
    + "</html>\r\n";

        #endregion Constants

        #region Methods: Private Static

        /// <summary>
        /// Escapes the five XML special characters, e.g. a&lt;b &amp; 'c' becomes a&amp;lt;b
        /// &amp;amp; &amp;apos;c&amp;apos;. All other characters pass through unchanged.
        /// </summary>
        private static string ConvertToHtml(string text)
        {
            StringBuilder stringBuilder = new StringBuilder(255);
            foreach (char character in text)
            {
                switch (character)
                {
                    case '&':
                        {
                            stringBuilder.Append("&amp;");
                            break;
                        }
                    case '<':
                        {
                            stringBuilder.Append("&lt;");
                            break;
                        }
                    case '>':
                        {
                            stringBuilder.Append("&gt;");
                            break;
                        }
                    case '\"':
                        {
                            stringBuilder.Append("&quot;");
                            break;
                        }
                    case '\'':
                        {
                            stringBuilder.Append("&apos;");
                            break;
                        }
                    default:
                        {
                            stringBuilder.Append(character);
                            break;
                        }
                }
            }

            return stringBuilder.ToString();
        }
        #endregion Methods: Private Static

        #region Methods: Public

        #region From parameters
        /// <summary>
        /// Converts a PropertyGrid into an HTML text.
        /// </summary>
        public static string ConvertToHTML(PropertyGrid propertyGrid)
        {
            // If the selected object is not an ICustomTypeDescriptor, the cast gives null and no
            // builder is created, so HtmlText returns the placeholder text instead of a table.
            PropertyHtmlFactory factory = new PropertyHtmlFactory(propertyGrid.SelectedObject as ICustomTypeDescriptor);
            factory.ToHtmlTable();
            return factory.HtmlText;
        }
        #endregion

        #endregion Methods: Public

        #region Methods: Private
        /// <summary>
        /// Starts with room for 5000 characters, and the builder grows beyond that as needed.
        /// </summary>
        private PropertyHtmlFactory(ICustomTypeDescriptor property)
            : this(property, new StringBuilder(5000))
        {
        }

        /// <summary>
        /// Maps a category name to its rows in the order they were collected. Only the categories,
        /// not the rows, are sorted later.
        /// </summary>
        private Dictionary<string, List<Parameter>> m_Categories = new Dictionary<string, List<Parameter>>();

        private PropertyHtmlFactory(ICustomTypeDescriptor property, StringBuilder sb)
        {
            // The builder is assigned only for a non-null object, and both ToHtmlTable and
            // HtmlText test it for null.
            if (property != null)
            {
                this.m_StringBuilder = sb;
                if (property is PropertyRoot)
                {
                    BuildCategoriesFromParameterSet(property as PropertyRoot);
                }
                else
                {
                    BuildCategoriesFromType(property);
                }
            }
        }

        /// <summary>
        /// Returns the row list for a category, creating and registering an empty one on first use
        /// so later rows append to the same list.
        /// </summary>
        private List<Parameter> GetCategory(string categoryName)
        {
            if (!m_Categories.ContainsKey(categoryName))
            {
                List<Parameter> second = new List<Parameter>();
                m_Categories.Add(categoryName, second);
                return second;
            }
            else
            {
                return m_Categories[categoryName];
            }
        }

        /// <summary>
        /// Gets the HTML text from the internal StringBuilder.
        /// </summary>
        public string HtmlText
        {
            get
            {
                // Returns the accumulated table, or a fixed placeholder when nothing was built.
                return m_StringBuilder == null ? "***empty**" : this.m_StringBuilder.ToString();
            }
        }

        private void ToHtmlTable()
        {
            if (m_StringBuilder != null)
            {
                // Image paths point at files in the application's startup folder and are written
                // as they are into the src attributes.
                string small = System.IO.Path.Combine(Application.StartupPath, "Category.png"); // category image
                string imgSmall = System.IO.Path.Combine(Application.StartupPath, "Folder1.png"); // small category folder
                string imgOpen = System.IO.Path.Combine(Application.StartupPath, "Folder2.png");  // open folder
                m_StringBuilder.Append("<table border=\"1\" bordercolor=\"#C0C0C0\" style=\"border-collapse: collapse\">\r\n");

                // Copies the map into Category objects so they can be sorted by name. Rows within
                // a category keep their collection order, which is depth-first for nested folders.
                List<PropertyHtmlFactory.Category> categories = new List<Category>(m_Categories.Values.Count);
                foreach (KeyValuePair<string, List<PropertyHtmlFactory.Parameter>> item in m_Categories)
                {
                    categories.Add(new PropertyHtmlFactory.Category(item.Key, item.Value));
                }
                categories.Sort(new PropertyHtmlFactory.CategoryComparer());

                for (int index = 0; index < categories.Count; index++)
                {
                    PropertyHtmlFactory.Category category = categories[index];
                    // The category name is escaped, like the parameter names and values below.
                    this.m_StringBuilder.Append("<tr style=\"background-color: #C0C0C0;\"><td style=\"padding-right: 5px; padding-left: 5px; margin-left: 2px; margin-right: 2px; \"><img src=\"" + small + "\" /></td><td colspan=\"2\" width=\"100%\" style=\"padding-right: 5px; padding-left: 5px; margin-left: 2px; margin-right: 2px; \"><strong>" + ConvertToHtml(category.Name) + "</strong></td></tr>\r\n");
                    // Each category writes one header row, followed by one three-cell row per
                    // parameter.
                    foreach (Parameter parameter in category.Parameters)
                    {
                        this.m_StringBuilder.Append("<tr><td style=\"background-color: #C0C0C0; padding-right: 5px; padding-left: 5px; margin-left: 2px; margin-right: 2px; \">");
                        // Only a top-level folder shows the small folder icon in the first column.
                        // Deeper folders get the open-folder icon next to their name instead.
                        if (parameter.IsFolder && parameter.ParameterLevel == 1)
                        {
                            this.m_StringBuilder.Append("<img src=\"" + imgSmall + "\" />");
                        }
                        this.m_StringBuilder.Append("</td><td style=\"padding-right: 5px; padding-left: 5px; margin-left: 2px; margin-right: 2px; \">");
                        if (parameter.ParameterLevel > 1)
                        {
                            if (parameter.IsFolder)
                            {
                                // Folders get two &nbsp; per level above 2 before the open-folder
                                // icon, so level 3 gives two. Plain rows get five per level above
                                // 1, so level 3 gives ten.
                                for (int folderLevel = 2; folderLevel < parameter.ParameterLevel; folderLevel++)
                                {
                                    this.m_StringBuilder.Append("&nbsp;&nbsp;");
                                }
                                this.m_StringBuilder.Append("<img src=\"" + imgOpen + "\" />&nbsp;");
                            }
                            else
                            {
                                for (int indentLevel = 1; indentLevel < parameter.ParameterLevel; indentLevel++)
                                {
                                    this.m_StringBuilder.Append("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                                }
                            }
                        }
                        this.m_StringBuilder.Append(ConvertToHtml(parameter.ParameterName));
                        this.m_StringBuilder.Append("</td><td style=\"padding-right: 5px; padding-left: 5px; margin-left: 2px; margin-right: 2px; \">");
                        this.m_StringBuilder.Append(ConvertToHtml(parameter.ParameterValue));
                        this.m_StringBuilder.Append("</td></tr>\n\r");
                    }
                }
                m_StringBuilder.Append("</table>\r\n");
            }
        }

        private void BuildFromFolder(PropertyDescriptorCollection pdc, int level)
        {
            // The level is raised before the loop, so the first call with 0 gives level-1 rows and
            // each recursion adds one.
            level++;
            foreach (PropertyDescriptor pd in pdc)
            {
                if (pd.IsBrowsable)
                {
                    // Each descriptor is placed in its own category, so a folder's children may
                    // land in a different category list than the folder row.
                    List<Parameter> parameters = GetCategory(pd.Category);
                    // Every browsable descriptor is expected to be a ParameterPropertyDescriptor; any
                    // other type makes the Property access below throw.
                    ParameterPropertyDescriptor parameterDescriptor = pd as ParameterPropertyDescriptor;
                    List<ParameterPropertyDescriptor> parameterList = new List<ParameterPropertyDescriptor>();
                    // A property with child properties becomes a folder row with an empty value.
                    // Its children, collected through FillPropertyList, are then walked one level
                    // deeper.
                    if (parameterDescriptor.Property.Properties.Count > 0)
                    {
                        parameters.Add(new Parameter(pd.DisplayName, "", level, true));
                        parameterDescriptor.Property.FillPropertyList(parameterList);
                        PropertyDescriptor[] descriptors = parameterList.ToArray();
                        BuildFromFolder(new PropertyDescriptorCollection(descriptors), level);
                    }
                    else
                    {
                        string sValue = "";
                        if (pd is ParameterPropertyDescriptor)
                        {
                            // Leaf values come from the property's own ConvertToString.
                            sValue = (pd as ParameterPropertyDescriptor).Property.ConvertToString();
                        }
                        else
                        {
                            TypeConverter t = pd.Converter;
                            sValue = t.ConvertTo(pd.GetValue(null), typeof(string)) as string;
                        }
                        parameters.Add(new Parameter(pd.DisplayName, sValue, level, false));
                    }
                }
            }
        }

        private void BuildCategoriesFromParameterSet(PropertyRoot property)
        {
            // The root descriptors start from level 0, so they become level-1 rows.
            PropertyDescriptorCollection pdcProperty = property.GetProperties();

            BuildFromFolder(pdcProperty, 0);
        }

        private void BuildCategoriesFromType(ICustomTypeDescriptor property)
        {
            PropertyDescriptorCollection pdcProperty = property.GetProperties();

            // Walks the public properties of the runtime type. Each one gets a row unless a
            // descriptor with the same name, matched case-sensitively, marks it not browsable.
            Type t = property.GetType();
            System.Reflection.PropertyInfo[] properties = t.GetProperties();
            for (int index = 0; index < properties.Length; index++)
            {
                System.Reflection.PropertyInfo propertyInfo = properties[index];
                string sValue = "";
                string parameterName = propertyInfo.Name;
                string parameterCategory = "";

                // Display name and category come from the descriptor with the same name. Without
                // one, the raw property name and the empty category are used.
                PropertyDescriptor propertyDescriptor = pdcProperty.Find(propertyInfo.Name, false);
                if (propertyDescriptor != null)
                {
                    parameterName = propertyDescriptor.DisplayName;
                    parameterCategory = propertyDescriptor.Category;
                }

                MethodInfo getMethod = propertyInfo.GetGetMethod();
                // Only a public getter without index parameters is invoked; otherwise the value stays empty.
                object o = (getMethod != null && getMethod.GetParameters().Length == 0) ? getMethod.Invoke(property, null) : null;
                if (o != null)
                {
                    // The context lets the converter see the owning object and the descriptor when
                    // deciding whether and how to convert.
                    TypeDescriptorContext context = new TypeDescriptorContext();
                    context.Instance = property;
                    context.PropertyDescriptor = propertyDescriptor;

                    // Prefers the descriptor's converter and falls back to the default converter
                    // for the property type, formatting with the current thread culture. A
                    // converter that cannot produce a string leaves the value empty.
                    TypeConverter tc = propertyDescriptor != null ? propertyDescriptor.Converter : TypeDescriptor.GetConverter(propertyInfo.PropertyType);
                    if (tc.CanConvertTo(context, typeof(string)))
                    {
                        sValue = tc.ConvertTo(context, Thread.CurrentThread.CurrentCulture, o, typeof(string)) as string;
                    }
                }

                // A property without a matching descriptor is listed as browsable.
                if (propertyDescriptor == null || propertyDescriptor.IsBrowsable)
                {
                    List<Parameter> parameters = GetCategory(parameterCategory);

                    // Reflected properties are always flat rows at level 1 and never folders.
                    parameters.Add(new Parameter(parameterName, sValue, 1, false));
                }
            }
        }

        #endregion Methods: Private

        #region Fields
        /// <summary>
        /// Null only when the constructor received no object. All output is appended here.
        /// </summary>
        private StringBuilder m_StringBuilder;
        #endregion Fields
    }
}
