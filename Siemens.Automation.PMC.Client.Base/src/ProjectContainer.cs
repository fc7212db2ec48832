/*
 * Keeps the client's one current project together with its name and path, and drives creating,
 * opening, saving and closing it. Projects come from a ProjectFactory configured for the product
 * type at construction and fetched lazily. Once a project is set, presenters are loaded through a
 * lazily fetched PresenterFactory and ProjectCreated fires. Save and close first let the
 * ServerConnectorManager check admin-panel changes, then call the factory and raise ProjectSaved
 * or ProjectClosed. OpenProjectStart and OpenProjectEnd are the work and completion handlers of a
 * BackgroundWorker that opens a project behind a progress bar.
 */
namespace Siemens.Automation.PMC.Client.Base
{
  using Siemens.Automation.PMC.Base.Datatypes.Enums;
  using Siemens.Automation.PMC.Base.DOM.Common.Entities;
  using Siemens.Automation.PMC.Base.DOM.Framework;
  using Siemens.Automation.PMC.Client.Base;
  using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.IO;
  using Siemens.Automation.PMC;
  using log4net;
  using System.Reflection;
  using Siemens.Automation.PMC.Client.Base.Gui.Presenter;

  public class ProjectContainer
  {
    private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private ServerConnectorManager serverConnectorManager;
    private PresenterFactory presenterFactory;
    private string projectPath;
    private string projectName;
    private Project project;
    private ProjectFactory projectFactory;
    private ProductTypeEnum productType;
    private MainForm mainForm;

    public MainForm MainForm
    {
      get { return this.mainForm; }
      set { this.mainForm = value; }
    }

    public ProjectContainer(ProductTypeEnum inProductType)
    {
      this.productType = inProductType;
      logger.Info("Configuring ProjectFactory to use: " + inProductType);
      // The static product configuration runs here, before any project operation can read Factory.
      ProjectFactory.ConfigureForProduct(this.productType);
      this.serverConnectorManager = new ServerConnectorManager(this);
    }

    public ServerConnectorManager ServerConnectorMng
    {
      get { return this.serverConnectorManager; }
    }

    public string Path
    {
      get { return this.projectPath; }
      set { this.projectPath = value; }
    }

    public string Name
    {
      get { return this.projectName; }
      set { this.projectName = value; }
    }

    public Project Project
    {
      get { return this.project; }
    }

    public ProjectFactory Factory
    {
      get
      {
        if (projectFactory == null)
        {
          // Fetched on first use with the calling thread's current UI culture; later reads reuse
          // that instance even if the culture changes.
          projectFactory = ProjectFactory.Instance(System.Threading.Thread.CurrentThread.CurrentUICulture);
        }
        return projectFactory;
      }
    }

    public PresenterFactory PresenterFactory
    {
      get
      {
        if (presenterFactory == null)
        {
          // Fetched once with this container as argument and cached.
          presenterFactory = PresenterFactory.Instance(this);
        }
        return presenterFactory;
      }
    }


    #region Events


    /// <summary>
    /// Each event is raised with the project as first argument and EventArgs.Empty; ProjectCreated
    /// fires for create and open alike.
    /// </summary>
    public event ProjectCreatedHandler ProjectCreated;
    public event ProjectSaveHandler ProjectSaved;
    public event ProjectCloseHandler ProjectClosed;


    #endregion

    public void CreateProject(string name, string path)
    {
      this.Name = name;
      this.Path = path;

      // An existing project is closed through the factory directly, without the admin-panel check
      // or the ProjectClosed event that CloseProject adds.
      if (this.project != null)
      {
        Factory.CloseProject(project);
        this.project = null;
      }
      try
      {
        this.project = Factory.CreateProject(
               productType,
               name,
               "Project description",
               path);

        this.PresenterFactory.LoadPresenters();

        if (ProjectCreated != null)
        {
          this.ProjectCreated(project, EventArgs.Empty);
        }
      }
      catch (IOException)
      {
        // I/O errors propagate unchanged to the caller.
        throw;
      }
      catch (Exception)
      {
        // Any other failure, including one from LoadPresenters or an event handler, is replaced by
        // a client exception built from a fixed message.
        throw ExceptionService.CreateClientException("Das Projekt kann nicht erzeugt werden");
      }
    }

    /// <summary>
    /// Adopts a project built elsewhere instead of asking the factory; a previous project is
    /// replaced without being closed.
    /// </summary>
    public void CreateProject(string name, string path, Project inProject)
    {
      this.Name = name;
      this.Path = path;

      try
      {
        this.project = inProject;

        this.PresenterFactory.LoadPresenters();

        if (ProjectCreated != null)
        {
          this.ProjectCreated(inProject, EventArgs.Empty);
        }
      }
      catch (IOException)
      {
        throw;
      }
      catch (Exception)
      {
        throw ExceptionService.CreateClientException("Das Projekt kann nicht erzeugt werden");
      }
    }

    public void CloseProject()
    {
      if (this.project != null)
      {
        #region Changes for CR REQ_CCRE_40_1301 and REQ_CCRE_40_1302
        // Before the project goes away, the server connector checks the admin panel for changes.
        if (ServerConnectorMng != null)
        {
          ServerConnectorMng.CheckAdminPanelChanges(false);
        }
        #endregion
        // The fields are cleared only after ProjectClosed, so handlers can still read Project,
        // Name and Path.
        Factory.CloseProject(this.Project);
        if (ProjectClosed != null)
        {
          this.ProjectClosed(project, EventArgs.Empty);
        }
        this.Path = null;
        this.Name = null;
        this.project = null;
      }
    }

    public void SaveProjectAs(string storageName, string path)
    {
      if (this.project != null)
      {
        #region Changes for CR REQ_CCRE_40_1301 and REQ_CCRE_40_1302
        if (ServerConnectorMng != null)
        {
          ServerConnectorMng.CheckAdminPanelChanges(false);
        }
        #endregion

        // Name and StorageName both take storageName; the factory then saves the project and the
        // custom object library together.
        this.Project.Name = storageName;
        this.Project.StoragePath = path;
        this.Project.StorageName = storageName;
        Factory.SaveProjectAndCustomObjectLibrary(this.Project);
        
        if (ProjectSaved != null)
        {
          this.ProjectSaved(project, EventArgs.Empty);
        }
      }
    }

    public void SaveProject()
    {
      
        if (this.project != null)
        {
          #region Changes for CR REQ_CCRE_40_1301 and REQ_CCRE_40_1302
          if(ServerConnectorMng != null)
          {
            ServerConnectorMng.CheckAdminPanelChanges(false);
          }
          #endregion

          Factory.SaveProjectBase(this.Project);
          // In Powerconfig client mode only the project is saved; in any other mode the factory's
          // custom object library is saved as well.
          if (WorkbenchSingleton.ClientMode != WorkbenchSingleton.ClientModeEnum.Powerconfig)
          {
            Factory.SaveProjectBase(Factory.CustomObjectLibrary);
          }
          
          if (ProjectSaved != null)
          {
            this.ProjectSaved(project, EventArgs.Empty);
          }
      }
        
    }

    /// <summary>
    /// Name and Path are set after the old project is closed, because CloseProject sets them to null.
    /// After reopening, both hold the values passed in.
    /// </summary>
    public void OpenProject(string name, string path)
    {
      if (this.project != null)
      {
        this.CloseProject();
      }

      this.Name = name;
      this.Path = path;

      // If the factory throws here, Name and Path already hold the new values while project stays
      // null.
      this.project = Factory.OpenProject(name, path);

      this.PresenterFactory.LoadPresenters();
      
      if (ProjectCreated != null)
      {
        this.ProjectCreated(project, EventArgs.Empty);
      }
    }

    public void OpenProjectStart(object sender, DoWorkEventArgs e)
    {
      
      // The worker argument must be the MainForm; its fileNameWOSuffix and pathName fields supply
      // what to open.
      this.mainForm = (MainForm)e.Argument;
      mainForm.ProgressBar_Open();
      string name = mainForm.fileNameWOSuffix;
      string path = mainForm.pathName;
      this.OpenProject(name, path);
    }

    public void OpenProjectEnd(object sender, RunWorkerCompletedEventArgs e)
    {
      // The progress bar is closed in every case; an exception from OpenProject arrives here as
      // e.Error and is logged and shown instead of thrown.
      mainForm.ProgressBar_Close();
      if (e.Error != null)
      {
        logger.Error("Opening the project failed", e.Error);
        MessageBox.Show(e.Error.Message);
      }
    }

    public void activatePresenter(BrokenRule rule)
    {
      // The rule's entity must be a ConfigurableElement, or the cast throws.
      ConfigurableElement configurableElement = (ConfigurableElement)rule.Entity;
      // Panels are tried in turn, edit panel, then CC panel, then reporting panel, and the search
      // stops at the first whose setUIPosition returns true.
      BasePanelPresenter presenter = this.PresenterFactory.getBasePanelPresenter(PresenterFactory.PresenterType.EdtPanel);
      // try other presenters
      if (!presenter.setUIPosition(configurableElement))
      {
        presenter = this.PresenterFactory.getBasePanelPresenter(PresenterFactory.PresenterType.CCPanel);
        if (!presenter.setUIPosition(configurableElement))
        {
          presenter = this.PresenterFactory.getBasePanelPresenter(PresenterFactory.PresenterType.ReportingPanel);
          if (!presenter.setUIPosition(configurableElement))
          {
            presenter = this.PresenterFactory.getBasePanelPresenter(PresenterFactory.PresenterType.ReportingPanel);
            presenter.setUIPosition(configurableElement);
          }
        }
      }
    }

  }
}
