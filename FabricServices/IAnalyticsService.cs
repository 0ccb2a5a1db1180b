/*
 * Records analytics events. Each method records one kind of event for a feature, all but Show with
 * a property. Custom also carries a value. The Feature, Property and Value types are reached
 * through AnalyticsService.
 */
namespace Fabric.Services
{
    public interface  IAnalyticsService
    {
        void Show(AnalyticsService.Feature feature);

        void Tap(AnalyticsService.Feature feature, AnalyticsService.Property property);

        void Select(AnalyticsService.Feature feature, AnalyticsService.Property property);

        void Success(AnalyticsService.Feature feature, AnalyticsService.Property property);

        void Failure(AnalyticsService.Feature feature, AnalyticsService.Property property);

        void Complete(AnalyticsService.Feature feature, AnalyticsService.Property property);

        void Custom(AnalyticsService.Feature feature, AnalyticsService.Property property, AnalyticsService.Value value);
    }
}
