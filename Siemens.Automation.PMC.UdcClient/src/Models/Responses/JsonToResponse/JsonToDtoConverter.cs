/*
 * Hands JSON-to-DTO conversion to the first registered converter that declares itself applicable
 * to the requested type. It throws CannotConvertJsonException when no converter matches or when
 * the chosen one fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.UdcClient.Exceptions;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal class JsonToDtoConverter : IJsonToDto
    {
        private readonly IEnumerable<IJsonToSpecificDto> _converters;

        internal JsonToDtoConverter(IEnumerable<IJsonToSpecificDto> converters)
        {
            _converters = converters;
        }

        public TDto GetDtoFromResponse<TDto>(string jsonContent) where TDto : IResponseDto
        {
            if (string.IsNullOrEmpty(jsonContent)) throw new ArgumentException("Cannot be null or empty", nameof(jsonContent));

            // Only the first applicable converter is tried; a later one for the same type is never
            // reached.
            var converter = _converters.FirstOrDefault(c => c.IsApplicable<TDto>());

            // The type test also covers a converter that claims the type but does not implement
            // the typed interface.
            if (converter is IJsonToSpecificDto<TDto> typedConverter && typedConverter.TryGetDto(jsonContent, out var dto)) return dto;

            throw new CannotConvertJsonException(typeof(TDto), jsonContent);
        }
    }
}
