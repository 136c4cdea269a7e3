-- MariaDB schema of the four tables that the entity classes in src/Entities/Models map. EF
-- migrations leave assets_usage and usage_units out, so this file creates every table.
-- db/start.sh loads it; IF NOT EXISTS makes a second load harmless.

CREATE TABLE IF NOT EXISTS asset_iot_devices (
    id INT NOT NULL AUTO_INCREMENT,
    organisation_id INT NOT NULL,
    asset_id INT NOT NULL,
    device_id INT NOT NULL,
    device_type INT NOT NULL,
    device_snapshot TEXT NULL,
    created_on DATETIME NOT NULL,
    modified_on DATETIME NOT NULL,
    status TINYINT NOT NULL,
    PRIMARY KEY (id),
    KEY iot_devices_organisation_id_IDX (organisation_id),
    KEY asset_id_IDX (asset_id),
    KEY device_id_IDX (device_id),
    KEY device_type_IDX (device_type)
);

CREATE TABLE IF NOT EXISTS iot_data_records (
    id INT NOT NULL AUTO_INCREMENT,
    organisation_id INT NOT NULL,
    device_id INT NOT NULL,
    device_type INT NOT NULL,
    data TEXT NULL,
    is_processed TINYINT NOT NULL,
    created_on DATETIME NOT NULL,
    modified_on DATETIME NOT NULL,
    status TINYINT NOT NULL,
    PRIMARY KEY (id),
    KEY organisation_id_IDX (organisation_id),
    KEY is_processed_IDX (is_processed),
    KEY created_on_IDX (created_on)
);

CREATE TABLE IF NOT EXISTS assets_usage (
    id INT NOT NULL AUTO_INCREMENT,
    asset_id INT NOT NULL,
    organisation_id INT NOT NULL,
    asset_usage DECIMAL(10,2) NOT NULL,
    unit_id INT NOT NULL,
    recorded_on DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRIMARY KEY (id),
    KEY asset_id (asset_id),
    KEY organisation_id (organisation_id),
    KEY unit_id (unit_id)
);

CREATE TABLE IF NOT EXISTS usage_units (
    id INT NOT NULL AUTO_INCREMENT,
    unit VARCHAR(50) NULL,
    organisation_id INT NOT NULL,
    status TINYINT NOT NULL DEFAULT '1',
    created_on DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified_on DATETIME NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (id),
    KEY organisation_id (organisation_id)
);
