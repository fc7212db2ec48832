using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The Properties view of a PAC4200 follows its values; the Modbus master's answer when the device stays silent.
    /// </summary>
    public class Part009PropertyViewTests : IDisposable
    {
        private readonly ProjectHandler m_Handler;

        public Part009PropertyViewTests()
        {
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            WindowThread.Run(() => m_Handler.CreateProject(new NewProject("", "", "Plant")));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
        }

        /// <summary>A value set as the grid sets it shows in the open Properties view; undo brings the old value back there.</summary>
        [Fact]
        public void PropertiesViewFollowsValueAndUndo()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                    ItemGrid grid = Descendants(workspace).OfType<ItemGrid>().Single();
                    var demandPeriod = device.ParameterSetProperties.Get<IProperty>("DemandPeriod");
                    // the value editors stay hidden until a value is edited
                    Assert.DoesNotContain(grid.Controls.Cast<Control>(), x => x.Visible && (x.Name.StartsWith("m_") || x.Name == "NumericEdit" || x.Name == "DescriptionTextbox"));

                    Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(demandPeriod, 60)).IsSuccess());
                    Application.DoEvents();
                    Assert.Equal("60", grid.ItemNodeContainer.GetItemNode(demandPeriod).Content);

                    CommandProcessor.Instance.Do(new CommandUndo());
                    Application.DoEvents();
                    Assert.Equal(15, demandPeriod.Value.ToInt());
                    Assert.Equal("15", grid.ItemNodeContainer.GetItemNode(demandPeriod).Content);
                }
            });
        }

        /// <summary>A PAC4200's name line in its open Properties view given a new content: the repaint it asks for shows that content on screen, as a later one does.</summary>
        [Fact]
        public void PropertiesViewRepaintsTheNewContentOfALine()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                    ItemGrid grid = Descendants(workspace).OfType<ItemGrid>().Single();
                    Application.DoEvents();
                    Func<byte[]> screen = () =>
                    {
                        using (var bitmap = new System.Drawing.Bitmap(grid.Width, grid.Height))
                        using (var stream = new MemoryStream())
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bitmap))
                                g.CopyFromScreen(grid.PointToScreen(System.Drawing.Point.Empty), System.Drawing.Point.Empty, grid.Size);
                            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                            return stream.ToArray();
                        }
                    };

                    grid.ItemNodeContainer.GetItemNode(device.ParameterSetProperties.Get<IProperty>("Name")).Content = "Meter2";
                    var shown = screen();
                    grid.Refresh();

                    Assert.Equal(screen(), shown);
                }
            });
        }

        /// <summary>Only differences turned on in a PAC4200's Properties view, with no second device to compare, still shows all its lines.</summary>
        [Fact]
        public void PropertiesViewOfOneDeviceShowsItsLinesWithOnlyDifferences()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                    ItemGrid grid = Descendants(workspace).OfType<ItemGrid>().Single();
                    int count = grid.ItemNodeContainer.Lines.Count;

                    grid.SetShowOnlyDifferences(true);

                    Assert.NotEqual(0, count);
                    Assert.Equal(count, grid.ItemNodeContainer.Lines.Count);
                }
            });
        }

        /// <summary>The Properties view of a UDC, 3VL, 3WL and 3WL10 shows a caption on each category and row.</summary>
        [Fact]
        public void PropertiesViewShowsACaptionOnEachLine()
        {
            WindowThread.Run(() =>
            {
                foreach (TypeId type in new[] { TypeId.UDC, TypeId.Sentron3VL, TypeId.Sentron3WL, TypeId.Sentron3WL10 })
                {
                    var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, type, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "D1");
                    Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                    Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                    using (var form = new Form { Width = 900, Height = 600 })
                    {
                        var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                        form.Controls.Add(workspace);
                        form.Show();
                        ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                        var lines = Descendants(workspace).OfType<ItemGrid>().Single().ItemNodeContainer.Lines;
                        Assert.NotEmpty(lines);
                        Assert.Equal(type + ":", type + ":" + string.Join(" ", lines.Where(x => string.IsNullOrWhiteSpace(x.Text)).Select(x => x.Name)));
                    }
                }
            });
        }

        /// <summary>A number typed into a PAC4200's Properties view (Tab opens the line's editor) and confirmed with Enter is the device's value.</summary>
        [Fact]
        public void PropertiesViewTakesTheValueTypedAndConfirmedWithEnter()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                    ItemGrid grid = Descendants(workspace).OfType<ItemGrid>().Single();
                    var keys = typeof(ItemGrid).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    grid.SelectedLine = grid.ItemNodeContainer.GetPotentialVisibleLines().Single(x => x.Name == "DemandPeriod");
                    keys.Invoke(grid, new object[] { new Message { Msg = 0x100 }, Keys.Tab });
                    var editor = (Control)typeof(ItemGrid).GetField("m_CurrentEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(grid);
                    var box = editor.Controls.OfType<TextBox>().Single();
                    box.Text = "30";
                    keys.Invoke(grid, new object[] { new Message { Msg = 0x100 }, Keys.Return });

                    Assert.Equal(30, device.ParameterSetProperties.Get<IProperty>("DemandPeriod").Value.ToInt());
                }
            });
        }

        /// <summary>Letters typed into a PAC3200's number line (Default display screen) and confirmed with Enter are no value: the device keeps its
        /// value and the line reads it again.</summary>
        [Fact]
        public void PropertiesViewShowsTheValueAgainForLettersTyped()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC3200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                    ItemGrid grid = Descendants(workspace).OfType<ItemGrid>().Single();
                    var screen = device.ParameterSetProperties.Get<IProperty>("DeafaultMenuScreen");
                    Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(screen, 12)).IsSuccess());
                    var keys = typeof(ItemGrid).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    grid.SelectedLine = grid.ItemNodeContainer.GetPotentialVisibleLines().Single(x => x.Name == "DeafaultMenuScreen");
                    keys.Invoke(grid, new object[] { new Message { Msg = 0x100 }, Keys.Tab });
                    var editor = (Control)typeof(ItemGrid).GetField("m_CurrentEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(grid);
                    editor.Controls.OfType<TextBox>().Single().Text = "abc";
                    keys.Invoke(grid, new object[] { new Message { Msg = 0x100 }, Keys.Return });

                    Assert.Equal(12, screen.Value.ToInt());
                    Assert.Equal("12", grid.ItemNodeContainer.GetItemNode(screen).Content);
                }
            });
        }

        /// <summary>A click on a PAC4200's list line in its Properties view opens the drop-down list editor; the choice confirmed with Enter is the device's value.</summary>
        [Fact]
        public void PropertiesViewTakesAListChoiceOfTheLineClicked()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                    ItemGrid grid = Descendants(workspace).OfType<ItemGrid>().Single();
                    var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                    int index = grid.ItemNodeContainer.GetPotentialVisibleLines().ToList().FindIndex(x => x.Name == "Slot1_PluggedModule");
                    var line = (System.Drawing.Rectangle)typeof(ItemGrid).GetMethod("GetItemNodeRectangle", flags).Invoke(grid, new object[] { index });
                    var content = (System.Drawing.Rectangle)typeof(ItemGrid).GetField("m_ContentArea1", flags).GetValue(grid);
                    typeof(ItemGrid).GetMethod("OnMouseDown", flags).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, content.Left + 5, line.Top + line.Height / 2, 0) });
                    var box = Assert.IsType<SiemensComboBoxEditor>(typeof(ItemGrid).GetField("m_CurrentEditor", flags).GetValue(grid));
                    Assert.Equal(ComboBoxStyle.DropDownList, box.DropDownStyle);
                    box.SelectedIndex = 2;
                    typeof(ItemGrid).GetMethod("ProcessCmdKey", flags).Invoke(grid, new object[] { new Message { Msg = 0x100 }, Keys.Return });

                    Assert.Equal(2, device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").Value.ToInt());
                }
            });
        }

        /// <summary>The LED colour palette of a PAC3220's Properties view offers the colours of the device's codes: the swatch clicked at each place, taken as
        /// the colour when on, is stored as that place's code (0 red ... 3 green ... 6 purple, 7 white).</summary>
        [Fact]
        public void LedPaletteOffersTheColoursOfTheDeviceCodes()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC3220, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                for (int code = 0; code < 8; code++)
                    using (var palette = new Siemens.Automation.PMC.Controls.Cockpits.LED.LEDcolorStandard(System.Drawing.Color.Red))
                    {
                        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(palette.Controls[0].Controls[code], new object[] { EventArgs.Empty });
                        device.GetProperty<IProperty>("ColorOnProp").SetValue(palette.SelectedColor);
                        LEDColorHandler.setSelectedColorToProperty(device, TypeId.PAC3220);
                        Assert.Equal(code, device.GetProperty<IProperty>("Color_on").Value.ToInt());
                    }
            });
        }

        /// <summary>The project's, a 3WL10's and a PAC4200's Properties views draw their top-level lines as categories and every line with its caption; the project's planner name shows its value.</summary>
        [Fact]
        public void PropertiesViewShowsCaptionedCategoriesAndValues()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3WL10, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Breaker1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                var meter = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(meter).IsSuccess());
                var planner = m_Handler.Project.MasterData.ParameterSetProperties.Get<IProperty>("Planner/Name");
                planner.SetValueRaw("Miller");
                foreach (var handle in new[] { m_Handler.Project.MasterData.Handle, ((ICreatorCommand)command).Handles.Single(), ((ICreatorCommand)meter).Handles.Single() })
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = handle, Topic = "Properties" });
                    ItemNodeContainer lines = Descendants(workspace).OfType<ItemGrid>().Single().ItemNodeContainer;
                    Assert.NotEmpty(lines.GetPotentialVisibleLines());
                    Assert.All(lines.GetPotentialVisibleLines(), x => Assert.True(x.Level > 0 || x.IsCategory, x.Name));
                    Assert.All(lines.GetPotentialVisibleLines(), x => Assert.False(string.IsNullOrEmpty(x.Text), x.Name));
                    if (handle == m_Handler.Project.MasterData.Handle)
                        Assert.Equal("Miller", lines.GetItemNode(planner).Content);
                }
            });
        }

        /// <summary>A 3WL10 given an order number shows its ratings in its Properties view by their drop-down texts (InMax, In, Aic), not as bracketed numbers; a new 3WL shows its frame size, metering and BSS by their list items' texts; a new 3VA its short-time delay as its set gives it.</summary>
        [Fact]
        public void PropertiesViewShowsTheBreakersRatingsByTheirTexts()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3WL10, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Breaker1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("MLFB"), "3WL1010-2AE3")).IsSuccess());
                var wl = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3WL, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Breaker2");
                Assert.True(CommandProcessor.Instance.Do(wl).IsSuccess());
                var va = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Breaker3");
                Assert.True(CommandProcessor.Instance.Do(va).IsSuccess());
                Func<Device, string[], IEnumerable<string>> shown = (shownDevice, names) =>
                {
                    using (var form = new Form { Width = 900, Height = 600 })
                    {
                        var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                        form.Controls.Add(workspace);
                        form.Show();
                        ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = shownDevice.Handle, Topic = "Properties" });
                        ItemNodeContainer lines = Descendants(workspace).OfType<ItemGrid>().Single().ItemNodeContainer;
                        return names.Select(x => lines.GetItemNode(shownDevice.ParameterSetProperties.Get<IProperty>(x)).Content).ToArray();
                    }
                };
                Assert.Equal(new[] { "1000", "400", "N" }, shown(device, new[] { "InMax", "In", "Aic" }));
                Assert.Equal(new[] { "Size 1", "not available", "not available" }, shown(((ICreatorCommand)wl).Handles.Single().GetBody<Device>(), new[] { "FrameSize", "Metering Fct.", "BSS" }));
                Assert.Equal(new[] { "0.1" }, shown(((ICreatorCommand)va).Handles.Single().GetBody<Device>(), new[] { "ParatsdA" }));
            });
        }

        /// <summary>A 3WL10's order number set as the Properties view sets it gives its communication the ETU it names (ETU650, so Ethernet is offered) and is kept as typed when it changes the ratings too.</summary>
        [Fact]
        public void OrderNumberGivesTheCommunicationItsEtu()
        {
            WindowThread.Run(() =>
            {
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3WL10, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Breaker1");
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                var mlfb = device.ParameterSetProperties.Get<IProperty>("MLFB");
                Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(mlfb, "3WL1008-3BB2")).IsSuccess());
                Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(mlfb, "3WL1006-2AE1")).IsSuccess());
                Assert.Equal("3WL1006-2AE1", mlfb.Value.ToString());
                Assert.Equal(3, device.Handle.Communication.EtuType);
            });
        }

        /// <summary>The Ethernet search's PAC1200 probe reads the L1N voltage on a device that stays silent (another unit id) and ends as not found, not with an exception.</summary>
        [Fact]
        public void Pac1200ProbeOnSilentDeviceIsNotFound()
        {
            int timeout = KernelSettings.Default.TimeoutForModbusTcp;
            using (var device = new ModbusDevice(0))
            {
                device.Load(new StringReader("unit 1\nholding 0 0\nholding 1 0\n"));
                device.Start();
                KernelSettings.Default.TimeoutForModbusTcp = 500;
                try
                {
                    using (var communication = ((IDeviceLessTcpCommunicationFactory)new DeviceLessTcpCommunicationFactory()).Create(IPAddress.Loopback, (ushort)device.Port, 500, ComInterfaceEnum.Ethernet, EthernetProtocol.ModbusTcp, new CancellationTokenSource()))
                    {
                        Assert.False(communication.CanReadChannelValue(TypeId.PAC1200, "V_LN/Inst/Value/L1N"));
                    }
                }
                finally
                {
                    KernelSettings.Default.TimeoutForModbusTcp = timeout;
                }
            }
        }

        /// <summary>A value above the maximum given to the number editor of a line whose step does not divide the range shows and holds the maximum.</summary>
        [Fact]
        public void FloatEditorHoldsTheMaximumForAValueAboveIt()
        {
            WindowThread.Run(() =>
            {
                using (var editor = new SiemensFloatEditor { Minimum = 0, Maximum = 10, Step = 4 })
                {
                    editor.NumValue = 50;

                    Assert.Equal("10", editor.Text);
                    Assert.Equal(10, editor.NumValue);
                }
            });
        }

        /// <summary>Delete on a time line's selection from the delimiter to the end blanks the minutes.</summary>
        [Fact]
        public void TimeBoxDeleteFromTheDelimiterBlanksTheMinutes()
        {
            WindowThread.Run(() =>
            {
                using (var box = new SiemensTimeBox { Text = "12:34" })
                {
                    box.Select(2, 3);
                    var message = new Message { Msg = 0x100, WParam = (IntPtr)Keys.Delete };

                    Assert.True(box.PreProcessMessage(ref message));
                    Assert.Equal("12:  ", box.Text);
                }
            });
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
