// Stand-in for the host framework (not on these machines): core helpers, versions, help ids and shell contracts.
using System;
using System.ComponentModel.Composition.Hosting;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;

namespace Foundation
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }
}

namespace NationalInstruments.Core
{
    public interface ICompositionHost
    {
        T GetSharedExportedValue<T>();
    }

    public sealed class CompositionHost : ICompositionHost
    {
        private readonly CompositionContainer _container;

        public CompositionHost(CompositionContainer container) => _container = container;

        public T GetSharedExportedValue<T>() => _container.GetExportedValue<T>();
    }

    public static class OSInformation
    {
        public const string WindowsKeyword = "Windows";
    }

    public static class AsyncHelpers
    {
        public static void IgnoreAwait(Task task) =>
            task.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
    }
}

namespace NationalInstruments.DynamicProperties
{
    public static class VersionExtensions
    {
        private const string Phases = "dabf";

        public static Version Parse(string version)
        {
            var match = Regex.Match(version, @"^(\d+)\.(\d+)\.(\d+)([dabf])(\d+)$");
            if (!match.Success)
            {
                throw new FormatException($"'{version}' is not a version such as 1.2.3f4.");
            }
            int Part(int group) => int.Parse(match.Groups[group].Value);
            return new Version(Part(1), Part(2), Part(3), Phases.IndexOf(match.Groups[4].Value[0]) * 16384 + Part(5));
        }
    }
}

namespace NationalInstruments.Design
{
    public static class ContextHelpHelper
    {
        public static string CreateCommandHelpId(string domain, string name) => domain + "." + name;
    }
}

namespace NationalInstruments.Shell
{
    public interface ICommandEx
    {
        string LabelTitle { get; }

        bool IsDisabled(ISystemModelContent content);

        void Execute(ISystemModelContent content, object site);
    }

    public interface ICommandPresentationContext
    {
        IDisposable AddConfigurationPaneContent();

        IDisposable AddGroup(ICommandEx group, object layout = null);

        void Add(ICommandEx command, object visual = null);

        void AddStatusButtonContent(ISystemModelContent content, string dataType);

        void AddDeviceRoutesButtonContent(ISystemModelContent content, string helpId);
    }
}

namespace NationalInstruments.Shell.ViewModel
{
    public static class CategoryLayoutFactory
    {
        public const string ForConfigurationPane = "category layout";
    }

    public static class StaticTextFactory
    {
        public const string ForConfigurationPane = "static text";
    }
}

namespace NationalInstruments.SoftFrontPanel.Design
{
    public static class SoftFrontPanelCommandExtensions
    {
        public static void CreateSoftFrontPanelCommandContent(this ICommandPresentationContext context, ICommandEx command) =>
            context.Add(command);
    }
}

namespace NationalInstruments.PlatformFramework
{
    public interface IContextHelpProcessService
    {
        string GetHelpKey(ISystemModelContent content);
    }

    public class ContextHelpProcessService : IContextHelpProcessService
    {
        private readonly Func<string, ISystemModelContent, string> _getHelpKey;
        private readonly string _domain;

        public ContextHelpProcessService(Func<string, ISystemModelContent, string> getHelpKey, string domain)
        {
            _getHelpKey = getHelpKey;
            _domain = domain;
        }

        public string GetHelpKey(ISystemModelContent content) => _getHelpKey(_domain, content);
    }
}
