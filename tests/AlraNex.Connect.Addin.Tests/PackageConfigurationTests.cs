using System;
using System.IO;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Addin;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Connector.Contract;
using Castle.DynamicProxy;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace AlraNex.Connect.Addin.Tests
{
    /// <summary>
    /// The package configuration dialog's job below its window (WPF does not run here, nor loads its view model under Mono): what
    /// CodebeamerConnector.ConfigureMappingForPackageAsync saves to the package on OK.
    /// </summary>
    public class PackageConfigurationTests
    {
        [Fact]
        public async Task TheDialogsConfigurationSavedToAnUnconfiguredPackageIsReadBackAsItsValidConfiguration()
        {
            await using var addin = await AddinStart.StartAsync();
            var repository = addin.Database.Repository;
            var package = repository.GetPackageByGuid(EaDatabase.RequirementsPackage, false);
            var store = addin.Services.GetRequiredService<IMappingConfigurationStore<CodebeamerPackageConfiguration>>();
            var mapping = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "mapping", "CodebeamerImportMapping.xml"));

            // What the dialog yields on OK: project 1, its tracker 10, stream 5, no baseline, the import mapping.
            store.SaveConfigurationToPackage(new CodebeamerPackageConfiguration(repository.GetElementFor(package.Element), package.Guid)
                { ProjectId = "1", TrackerId = "10", StreamId = 5, Direction = Direction.ToEa, MappingString = mapping });

            // Read as the import reads it: a package still unconfigured would go to the dialog, whose view model Mono cannot build.
            var progressBar = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IProgressBarScope>(addin);
            var configuration = await store.GetPackageConfigurationAsync(Direction.ToEa, package, progressBar, false);
            Assert.Equal(("1", "10", null, 5), (configuration.ProjectId, configuration.TrackerId, configuration.BaselineId, configuration.StreamId));
            Assert.Equal(mapping, configuration.MappingString);
        }
    }
}
