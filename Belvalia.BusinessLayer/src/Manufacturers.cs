/*
 * Read-only lookups that pass lists of Manufacturer objects from DataLayer.Manufacturers to
 * callers, whether the list holds manufacturers, bullet types, sources, calibers, weights,
 * ammunition descriptions or cartridges. Parameterless methods pass straight through. Methods that
 * take a caliber or weight first validate it with the Bullets validators. They throw
 * ValidationException, with every failure combined into one message, before any query runs. The
 * class has no state and cannot be instantiated.
 */
using System.Collections.Generic;
using Belvalia.ModelLayer.Models;
using Belvalia.ValidationFramework;

namespace Belvalia.BusinessLayer
{
    public sealed class Manufacturers
    {
        /// <summary>
        /// The private constructor keeps the type static-only, so every member is called through
        /// the class name.
        /// </summary>
        private Manufacturers() { }

        public static IList<Manufacturer> GetAllBulletManufacturers()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetAllBulletManufacturers();
            return manufacturers;
        }

        public static IList<Manufacturer> GetAllAmmunitionManufacturers()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetAllAmmunitionManufacturers();
            return manufacturers;
        }

        /// <summary>
        /// Although it is named for bullet types, this method and the next several still return
        /// IList&lt;Manufacturer&gt;. The same model is the element type of every lookup in this
        /// class, whatever the list describes.
        /// </summary>
        public static IList<Manufacturer> GetAllBulletTypes()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetAllBulletTypes();
            return manufacturers;
        }

        public static IList<Manufacturer> GetAllBulletSources()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetAllBulletSources();
            return manufacturers;
        }

        public static IList<Manufacturer> GetAllAmmunitionDescriptions()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetAllAmmunitionDescriptions();
            return manufacturers;
        }

        public static IList<Manufacturer> GetAllAmmunitionCartridges()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetAllAmmunitionCartridges();
            return manufacturers;
        }

        /// <summary>
        /// Narrows G1 bullet manufacturers to a caliber and weight pair. Both values are checked
        /// before the query, and their messages are gathered so that a bad caliber and a bad weight
        /// are reported together.
        /// </summary>
        public static IList<Manufacturer> GetG1BulletManufacturers(
            decimal bulletCaliber,
            decimal bulletWeight)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletCaliberValidate(bulletCaliber);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletWeightValidate(bulletWeight);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetG1BulletManufacturers(bulletCaliber, bulletWeight);
            return manufacturers;
        }

        /// <summary>
        /// Same as GetG1BulletManufacturers but for the G7 query; keep the two validations in step.
        /// </summary>
        public static IList<Manufacturer> GetG7BulletManufacturers(
            decimal bulletCaliber,
            decimal bulletWeight)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletCaliberValidate(bulletCaliber);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletWeightValidate(bulletWeight);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetG7BulletManufacturers(bulletCaliber, bulletWeight);
            return manufacturers;
        }

        /// <summary>
        /// Takes no filter and does no validation, unlike the caliber and weight based manufacturer
        /// queries above.
        /// </summary>
        public static IList<Manufacturer> GetG1AmmunitionManufacturers()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetG1AmmunitionManufacturers();
            return manufacturers;
        }

        public static IList<Manufacturer> GetG7AmmunitionManufacturers()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetG7AmmunitionManufacturers();
            return manufacturers;
        }

        /// <summary>
        /// The caliber lists open a narrowing chain in this class. A caliber picked from here can
        /// be passed to GetG1BulletWeights, and a caliber and weight pair can be passed to
        /// GetG1BulletManufacturers.
        /// </summary>
        public static IList<Manufacturer> GetG1BulletCalibers()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetG1BulletCalibers();
            return manufacturers;
        }

        public static IList<Manufacturer> GetG7BulletCalibers()
        {
            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetG7BulletCalibers();
            return manufacturers;
        }

        /// <summary>
        /// Only the caliber is validated, and an invalid one throws ValidationException before the
        /// data layer is called.
        /// </summary>
        public static IList<Manufacturer> GetG1BulletWeights(decimal bulletCaliber)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletCaliberValidate(bulletCaliber);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetG1BulletWeights(bulletCaliber);
            return manufacturers;
        }

        /// <summary>
        /// G7 counterpart of GetG1BulletWeights with identical validation.
        /// </summary>
        public static IList<Manufacturer> GetG7BulletWeights(decimal bulletCaliber)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletCaliberValidate(bulletCaliber);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            IList<Manufacturer> manufacturers = DataLayer.Manufacturers.GetG7BulletWeights(bulletCaliber);
            return manufacturers;
        }
    }
}
