/*
 * Holds app-wide settings and lazily created shared objects: the database repository, the main
 * master-detail page, the auto time frame and the feature manager. Each of these is cached in a
 * ThreadStatic field, so every thread builds its own copy on first access. Feature checks load
 * through DbRepository, and GetMobileFeatureName picks the edition name from those features or
 * from demo mode. The file also holds product and path strings, plus an attribute and helper that
 * map enum members to translated text.
 */
using System;
using System.Linq;
using System.Reflection;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Repository;
using DorveRio.Ui;
using DorveRio.Ui.Component;
using Xamarin.Essentials;
using Calnotor.ERP.Shared;

namespace DorveRio.Common
{
  public static class CommonSettings
  {
    /// <summary>
    /// ThreadStatic fields start as null on every thread and take no initializers per thread, which
    /// is why each getter creates its value on demand.
    /// </summary>
    [ThreadStatic] private static RealmTableRepository m_DbRepository;
    [ThreadStatic] private static MasterDetail m_MasterDetail;
    [ThreadStatic] private static TELRIRIXAutoTimeFrame m_AutoTimeFrame;
    [ThreadStatic] private static FeatureManager m_FeatureManager;

    public static RealmTableRepository DbRepository
    {
      get
      {
        // The repository is recreated when it is missing or its realm reports closed. If
        // construction throws, the error is shown, the field keeps its previous value, and that
        // value is returned.
        if (m_DbRepository == null || m_DbRepository.GetRealmCloseStatus())
        {
          try
          {
            m_DbRepository = new RealmTableRepository();
          }
          catch (Exception e)
          {
            UserDialogs.Error(e);
          }
        }

        return m_DbRepository;
      }
    }

    /// <summary>
    /// MasterDetail ist die Hauptpage MainPage.Detail
    /// FormsPage hat kein Header
    /// ContentPage hat einen Header
    /// </summary>
    public static MasterDetail MasterDetailPage
    {
      get
      {
        if (m_MasterDetail == null)
        {
          m_MasterDetail = new MasterDetail();
        }

        return m_MasterDetail;
      }
      // Assigning null makes the next get create a fresh MasterDetail on this thread.
      set { m_MasterDetail = value; }
    }

    /// <summary>
    /// These two company fields are plain statics, not ThreadStatic, so all threads share them.
    /// </summary>
    public static company AllowedCompany = null;

    public static IQueryable<company> AllAllowedCompany;

    public static bool IsAndroid => DeviceInfo.Platform == DevicePlatform.Android;
    public static bool IsIOS => DeviceInfo.Platform == DevicePlatform.iOS;
    public static bool IsUWP => DeviceInfo.Platform == DevicePlatform.UWP;
    /// <summary>
    /// TV idiom counts as phone too.
    /// </summary>
    public static bool IsPhone =>
        DeviceInfo.Idiom.Equals(DeviceIdiom.Phone) || DeviceInfo.Idiom.Equals(DeviceIdiom.TV) ? true : false;

    /// <summary>
    /// Eine lokale Instanz der Klasse TELRIRIXAutoTimeFrame
    /// </summary>
    public static TELRIRIXAutoTimeFrame AutoTimeFrame
    {
      get
      {
        if (m_AutoTimeFrame == null)
        {
          m_AutoTimeFrame = new TELRIRIXAutoTimeFrame();
        }

        return m_AutoTimeFrame;
      }
    }

    public static FeatureManager FeatureManagerInstance
    {
      get
      {
        if (m_FeatureManager == null)
        {
          // FeatureManager.Instance is one shared object, but Load runs again, with the current
          // thread's repository, the first time each thread asks.
          FeatureManager.Instance.Load(DbRepository);
          m_FeatureManager = FeatureManager.Instance;
        }

        return m_FeatureManager;
      }
    }

    public static string GetMobileFeatureName(bool isShortName = false)
    {
      // Either profi feature or active demo mode yields the Profi edition. isShortName returns
      // only the edition word instead of the full product string.
      if (FeatureManagerInstance.HasFeature(MobileFeatures.Profi) ||
          FeatureManagerInstance.HasFeature(MobileFeatures.ProfiFull) ||
          DeviceConfig.IsDemoModeActive)
      {
        if (isShortName) return "Profi";

        return "TELRIRIX-Mobil 4.1 Profi";
      }

      if (isShortName) return "Standard";

      return "TELRIRIX-Mobil 4.1 Standard";
    }

    /// <summary>
    /// TELRIRIX-Mobil
    /// </summary>
    public static string DorveRioBaseName = "TELRIRIX-Mobil";

    /// <summary>
    /// TELRIRIX-Mobil 4.1
    /// </summary>
    public static string DorveRioProductName = "TELRIRIX-Mobil 4.1";

    /// <summary>
    /// relative Pfadinfo als String
    /// </summary>
    public static string TELRIRIXMobilDocPath;

    /// <summary>
    /// relative Pfadinfo als String
    /// </summary>
    public static string TELRIRIXMobilLogPath;

    /// <summary>
    /// relative Pfadinfo als String
    /// </summary>
    public static string TELRIRIXMobilLogFile;
    public static string TELRIRIXMobilDocPathName = "documents";
    public static string TELRIRIXMobilLogPathName = "log";
    /// <summary>
    /// Computed once when the class initializes, as two-digit month, underscore, four-digit year in
    /// local time. The name therefore stays fixed for the life of the process, even across a month
    /// change.
    /// </summary>
    public static string TELRIRIXMobilLogFileName = String.Format("sccmobil_{0}{1}",
        DateTimeOffset.Now.ToLocalTime().ToString("MM'_'yyyy"), ".log");
  }

  /// <summary>
  /// Placed on enum fields to link each member to a TranslationType key.
  /// </summary>
  public class ConfigurationTranslation : Attribute
  {
    public readonly TranslationType Key;

    public ConfigurationTranslation(TranslationType type)
    {
      Key = type;
    }
  }

  public static class ConfigurationManager
  {
    /// <summary>
    /// Reads the ConfigurationTranslation attribute from the enum field named after the value and
    /// translates its key. Without the attribute it returns "&lt;ERROR&gt;". The value must be a
    /// defined member, since Enum.GetName is what finds the field.
    /// </summary>
    public static string GetConfigurationTranslation(Enum type)
    {

      ConfigurationTranslation attributes = type.GetType()
          .GetRuntimeField(Enum.GetName(type.GetType(), type))
          .GetCustomAttributes(false)
          .OfType<ConfigurationTranslation>().SingleOrDefault();

      if (attributes != null)
        return DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(attributes.Key);
      return "<ERROR>";
    }
  }

}
