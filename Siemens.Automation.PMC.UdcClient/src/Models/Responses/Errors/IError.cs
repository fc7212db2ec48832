/*
 * Error DTOs extend IResponseDto with an IsComplex flag.
 */
namespace Siemens.Automation.PMC.UdcClient.Models.Responses.Errors
{
    internal interface IError : IResponseDto
    {
        bool IsComplex { get; }
    }
}
