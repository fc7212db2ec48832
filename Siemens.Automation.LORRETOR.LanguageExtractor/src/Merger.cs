/*
 * Merges copacabana language texts into the powerconfig language document and renames copa entries
 * from mnemonics to parameter names. Merge first points the help-file text at a culture-specific
 * chm file. Then, for each copa parameter set, it opens the parameter set of that name and builds
 * a mnemonic-to-name map. It copies the matching copa texts, including the shared drop-down texts,
 * into the pcfg parameter set of the same name. The pcfg document is changed in place and
 * returned, and with a null copa it comes back untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.LORRETOR.Utils;
using Siemens.Automation.PMC.Utils;

using System.Text.RegularExpressions;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    public class Merger
    {
        public XDocument Merge(XDocument pcfg, XDocument copa)
        {
            if (copa != null)
            {
                var xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
                xmlNamespaceManager.AddNamespace("ns", Extractor.NsDefault.NamespaceName);
                XElement element = pcfg.XPathSelectElement("//ns:Text[@name='Siemens.Automation.LORRETOR.PowerConfig.FormMain___helpProvider.HelpNamespace']", xmlNamespaceManager);
                var lang = Languages.Instance.GetLanguage(pcfg.XPathSelectElement("/ns:LanguageFile/ns:Language", xmlNamespaceManager).GetValue());
                // The file name uses the parent of the language's resource culture, so a specific
                // culture such as de-DE gives powerconfig_de.chm.
                element.SetValueSafe("powerconfig_" + lang.CultureInfoResources.Parent.Name + ".chm");

                // Any failure below, such as a repeated map key or a parameter set missing from
                // pcfg, ends the remaining merge but keeps the changes already made to pcfg.
                try
                {
                    // The first group is greedy: 'XY_Text' gives name 'XY' and appendix '_Text',
                    // and a name without either suffix gives two empty groups.
                    var regexp = new Regex(@"(.*)(_Text|_Description)");

                    foreach (XElement modName in copa.Descendants(Extractor.NsDefault + "ParameterSet").Where(x => x.GetAttributeValue("name", "") != "DropDownItems"))
                    {


                        var parameterSetName = modName.GetAttributeValue("name", "");
                        var currentParameterSetFile = ParameterSet.OpenFromName(parameterSetName);

                        // Dictionary.Add throws on a repeated key, so two items sharing a mnemonic
                        // end the merge through the catch below.
                        var dict = new Dictionary<string, string>();

                        foreach (Channel channel in currentParameterSetFile.ChannelTree.Items.GetAllItems().OfType<Channel>().Where(x => x.Mnemonic.IsNotNullOrEmpty()))
                        {
                            dict.Add(channel.Mnemonic, channel.Name);
                        }
                        foreach (Property property in currentParameterSetFile.ChannelTree.Items.GetAllItems().Concat(currentParameterSetFile.PropertyTree.Items.GetAllItems()).OfType<Property>().Where(x => x.Mnemonic.IsNotNullOrEmpty() || x is BitCrumb || x is Crumb))
                        {
                            // Crumbs and bit crumbs without a mnemonic are keyed by their own
                            // name.
                            dict.Add(property.Mnemonic.IsNotNullOrEmpty()?property.Mnemonic:property.Name, property.Name);
                        }
                        foreach (DropDownListItem dropDown in currentParameterSetFile.DropDownTree.Items.GetAllItems().OfType<DropDownListItem>().Where(x => x.Mnemonic.IsNotNullOrEmpty()))
                        {
                            dict.Add(dropDown.Mnemonic, dropDown.Name);
                        }

                        //sort the dictionary and define a new one with the same key (order by alphabetical)
                        dict = dict.OrderBy(x => x.Key)
                               .ToDictionary(x => x.Key, x => x.Value);

                        string parametersNamespace = Languages.GetResourceNamespace(parameterSetName) + Extractor.NsSeparator;
                        XElement texts = pcfg.XPathSelectElement(string.Format("//ns:ParameterSet[@name='{0}']", parameterSetName), xmlNamespaceManager);


                        foreach (XElement texttrans in modName.Descendants(Extractor.NsDefault + "Text"))
                        {
                            var value = texttrans.GetAttributeValue("name", "");

                            Match m = regexp.Match(value);
                            var name = m.Groups[1].Value;
                            var appendix = m.Groups[2].Value;

                            if (dict.ContainsKey(name))
                            {
                                // Renames to namespace, separator, parameter name and suffix, e.g.
                                // 'XY_Text' with XY mapped to Speed ends in 'Speed_Text'. The
                                // element still belongs to copa, so Add puts a copy into pcfg's
                                // same-named category and copa keeps the renamed original.
                                texttrans.SetAttributeValue(XName.Get("name"), parametersNamespace + dict[name] + appendix);


                                //we have to inject in the pcfg file (original one)
                                //to be consistent with language resource file it will be saved again later
                                texts.GetElement(texttrans.Parent.Name).Add(texttrans);
                            }


                        }
                        
                        // The shared DropDownItems texts are scanned again for every parameter set
                        // and matched against that set's map.
                        foreach (XElement dropDown in copa.Descendants(Extractor.NsDefault + "ParameterSet").Where(x => x.GetAttributeValue("name", "") == "DropDownItems")
                                                                                .SelectMany(x=> x.Descendants(Extractor.NsDefault + "Text")))
                        {
                            var value = dropDown.GetAttributeValue("name", "");

                            Match m = regexp.Match(value);
                            var name = m.Groups[1].Value;
                            var appendix = m.Groups[2].Value;

                            if (dict.ContainsKey(name))
                            {
                                // An explicit copy is renamed so the copa originals keep their
                                // mnemonic names for the next parameter set's pass.
                                var copyTextTransment = XElement.Parse(dropDown.ToString());
                                copyTextTransment.SetAttributeValue(XName.Get("name"), parametersNamespace + dict[name] + appendix);

                                // Drop-down texts always go into the Texts element of the pcfg
                                // parameter set.
                                texts.GetElement(Extractor.NsDefault + "Texts").Add(copyTextTransment);
                            }


                        }
                    }
                }

                catch (Exception ex)
                {
                    //we don't care if there is an exception thrown here since application should still work
                    Console.WriteLine("Merger issue: " + ex.Message);
                }



            }
            return pcfg;
        }

    }
}
