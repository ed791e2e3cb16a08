// Stand-in for the host framework (not on these machines): commands, their builders, the command content service and a recording presentation context.
using System;
using System.Collections.Generic;
using NationalInstruments.Design;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.Design;

namespace NationalInstruments.MetaDiagram.Design
{
    public sealed class Command : ICommandEx
    {
        public string LabelTitle { get; internal set; }

        public string UniqueId { get; internal set; }

        public string NotInstalledHelpId { get; internal set; }

        public string[] RequiredKeywords { get; internal set; } = Array.Empty<string>();

        public double Weight { get; internal set; }

        public string RegistryPath { get; internal set; }

        public bool PrefersDiscoveryContent { get; internal set; }

        public bool RequiresDiscoveryContent { get; internal set; }

        public DynamicPropertySymbol ReadOnlySymbol { get; internal set; }

        public Action<ISystemModelContent, object> Action { get; internal set; }

        public Func<ISystemModelContent, bool> DisabledWhen { get; internal set; }

        public bool IsDisabled(ISystemModelContent content) => DisabledWhen?.Invoke(content) ?? false;

        public void Execute(ISystemModelContent content, object site)
        {
            if (!IsDisabled(content))
            {
                Action?.Invoke(content, site);
            }
        }
    }

    public abstract class CommandBuilder<TBuilder> where TBuilder : CommandBuilder<TBuilder>
    {
        private readonly Command _command = new Command();

        protected TBuilder Set(Action<Command> set)
        {
            set(_command);
            return (TBuilder)this;
        }

        public TBuilder WithLabelTitle(string title) => Set(c => c.LabelTitle = title);

        public TBuilder WithUniqueId(string domain, string name) => Set(c => c.UniqueId = ContextHelpHelper.CreateCommandHelpId(domain, name));

        public TBuilder WithRequiredKeywords(params string[] keywords) => Set(c => c.RequiredKeywords = keywords);

        public TBuilder WithWeight(double weight) => Set(c => c.Weight = weight);

        public ICommandEx ToCommand() => _command;
    }

    public sealed class TextCommandBuilder : CommandBuilder<TextCommandBuilder>
    {
        public TextCommandBuilder WithDiscoveryContentPreferred() => Set(c => c.PrefersDiscoveryContent = true);

        public TextCommandBuilder WithReadOnlySymbol(DynamicPropertySymbol symbol) => Set(c => c.ReadOnlySymbol = symbol);
    }

    public sealed class ContentActionCommandBuilder : CommandBuilder<ContentActionCommandBuilder>
    {
        public ContentActionCommandBuilder WithDiscoveryContentRequired() => Set(c => c.RequiresDiscoveryContent = true);

        public ContentActionCommandBuilder WithCommandAction(Action<ISystemModelContent, object> action) => Set(c => c.Action = action);

        public ContentActionCommandBuilder AsDisabledWhen(Func<ISystemModelContent, bool> disabledWhen) => Set(c => c.DisabledWhen = disabledWhen);
    }

    public sealed class UtilityLauncherCommandBuilder : CommandBuilder<UtilityLauncherCommandBuilder>
    {
        public UtilityLauncherCommandBuilder WithNotInstalledHelpId(string domain, string name) =>
            Set(c => c.NotInstalledHelpId = ContextHelpHelper.CreateCommandHelpId(domain, name));

        public UtilityLauncherCommandBuilder WithRegistryPath(string registryPath) => Set(c => c.RegistryPath = registryPath);

        public UtilityLauncherCommandBuilder WithArgumentSelector(Func<ISystemModelContent, string> argumentSelector) =>
            Set(c => c.Action = (content, site) => UtilityLauncher.Launch(c.RegistryPath, argumentSelector(content)));
    }

    // There is no Windows registry or utility here: a launch is recorded, not started.
    public static class UtilityLauncher
    {
        public static string LastRegistryPath { get; private set; }

        public static string LastArguments { get; private set; }

        public static void Launch(string registryPath, string arguments)
        {
            LastRegistryPath = registryPath;
            LastArguments = arguments;
        }
    }

    public abstract class CommandContentService
    {
        public void CreateConfigurationPaneCommandContent(ICommandPresentationContext context, ISystemModelContent content) =>
            CreateConfigurationPaneCommandContentCore(context, content);

        protected abstract void CreateConfigurationPaneCommandContentCore(ICommandPresentationContext context, ISystemModelContent content);
    }

    public sealed class CommandPresentationContext : ICommandPresentationContext, IDisposable
    {
        private readonly ISystemModelContent _content;
        private int _depth;

        public CommandPresentationContext(ISystemModelContent content) => _content = content;

        public List<string> Lines { get; } = new List<string>();

        public List<ICommandEx> Commands { get; } = new List<ICommandEx>();

        public IDisposable AddConfigurationPaneContent() => Open("Configuration pane");

        public IDisposable AddGroup(ICommandEx group, object layout = null) => Open(group.LabelTitle + (layout is null ? "" : $" ({layout})"));

        public void Add(ICommandEx command, object visual = null)
        {
            Commands.Add(command);
            var line = command.LabelTitle + (visual is null ? "" : $" ({visual})");
            if (command is Command { ReadOnlySymbol: { } symbol } text)
            {
                var source = text.PrefersDiscoveryContent ? DiagramDiscoveryUtilities.FindMatchingDiscoveryContent(_content) ?? _content : _content;
                line += ": " + ((SystemModelContent)source).GetValue(symbol);
            }
            Write(line);
        }

        public void AddStatusButtonContent(ISystemModelContent content, string dataType) => Write($"Status button: {content.Name} ({dataType})");

        public void AddDeviceRoutesButtonContent(ISystemModelContent content, string helpId) => Write($"Device routes button: {content.Name} ({helpId})");

        public void Dispose() => _depth--;

        private IDisposable Open(string line)
        {
            Write(line);
            _depth++;
            return this;
        }

        private void Write(string line) => Lines.Add(new string(' ', 2 * _depth) + line);
    }
}
