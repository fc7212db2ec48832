/*
 * Converts JSON response text into response DTOs. The specific converters each report their DTO
 * type and whether they apply, and TryGetDto reports through its bool result whether it parsed the
 * text.
 */
namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    public interface IJsonToDto
    {
        TDto GetDtoFromResponse<TDto>(string jsonContent)
            where TDto : IResponseDto;
    }

    public interface IJsonToSpecificDto
    {
        System.Type DtoType { get; }

        bool IsApplicable<TDto>();
    }

    public interface IJsonToSpecificDto<TDto> : IJsonToSpecificDto
    {
        bool TryGetDto(string jsonContent, out TDto dto);
    }
}
