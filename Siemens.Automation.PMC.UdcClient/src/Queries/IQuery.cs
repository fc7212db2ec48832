/*
 * Queries return a response DTO from ExecuteAsync and, like commands, track their run in an
 * ExecutableStatus. The non-generic part exposes the base URI.
 */
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Status;
using System;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Queries
{
    public interface IQuery<TDto> : IQuery
       where TDto : IResponseDto
    {
        Task<TDto> ExecuteAsync();

    }
    public interface IQuery
    {
        Uri BaseUri { get; }
        ExecutableStatus Status { get; }
    }

}
