/*
 * A single-field holder for the LanguageUse string.
 */
namespace Entity
{
    public class AuditLogParameterEntity
    {
        public string LanguageUse { get; set; }
    }
}
