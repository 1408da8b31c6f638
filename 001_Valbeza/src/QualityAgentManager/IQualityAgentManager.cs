/*
 * Contract for sending a report, with an overload that also returns the data it sent.
 */
namespace Valbeza.QualityAgentManager {
  public interface IQualityAgentManager {
    bool IsReportSendingEnabled { set; }
    bool SendReport();
    bool SendReport(out IQualityAgentReportData reportedData);
  }
}
