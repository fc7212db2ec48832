/*
 * Response DTOs share IsValid, a self-check on a parsed response.
 */
namespace Siemens.Automation.PMC.UdcClient.Models.Responses
{
    public interface IResponseDto
    {
        bool IsValid();
    }
}
