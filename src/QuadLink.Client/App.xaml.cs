/*
 * Starts the Silverlight application: the constructor hooks Startup, whose handler builds one
 * MainPage and makes it the root visual, and Instance returns the running App.
 */
using System;
using System.Windows;

namespace QuadLink.Client {
  public partial class App : Application {
    public const string Product = "QuadLink";
    public const string Version = "Version 1.0";
    public const string Copyright = "Copyright (C) QuadLink developers";

    public App() {
      Startup += new StartupEventHandler(Application_Startup);

      InitializeComponent();
    }

    public static App Instance {
      get { return (App)Current; }
    }

    /// <summary>
    /// Null until Application_Startup has run.
    /// </summary>
    public MainPage MainPage { get; private set; }

    // event handlers

    private void Application_Startup(object sender, StartupEventArgs e) {
      MainPage = new MainPage();
      RootVisual = MainPage; // the Silverlight host shows the root visual
    }
  }
}
