using System;
using System.Collections.Generic;
using System.Linq;
using PelraRo.Licensing.Interfaces;
using Sage.Diagnostics;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Represents the profile data for a server.
    /// </summary>
    [Serializable]
    internal sealed class ServerProfileData
    {
        #region Private data

        /// <summary>
        /// The product.
        /// </summary>
        private readonly Product _product;

        /// <summary>
        /// The profile data.
        /// </summary>
        private readonly List<ProfileData> _profileData;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerProfileData"/> class.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="profileData">The profile data.</param>
        public ServerProfileData(Product product, IEnumerable<ProfileData> profileData)
        {
            // The error context names ServerStatusInfo rather than this class. Only the product is
            // checked; a null profileData throws from ToList below.
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.ctor()", typeof(ServerStatusInfo).Name));

            _product = product;
            // Copying into a list means later changes to the caller's sequence are not seen here,
            // and the sequence is enumerated once, at construction.
            _profileData = profileData.ToList();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the product.
        /// </summary>
        /// <value>The product.</value>
        public Product Product
        {
            get
            {
                return _product;
            }
        }

        /// <summary>
        /// Gets the profile data.
        /// </summary>
        /// <value>The profile data.</value>
        public IEnumerable<ProfileData> ProfileData
        {
            get
            {
                // Returns the internal list itself, so a caller that casts back to List could
                // change this object's contents.
                return _profileData;
            }
        }

        #endregion
    }
}
