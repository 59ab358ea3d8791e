-- The one admin user: protected.user@backoffice.example, password Admin@123 (stored as its MD5, ProfileType ADMINISTRATOR).
INSERT INTO users (name, email, password, profiletype, isactive)
VALUES ('Administrador', 'protected.user@backoffice.example', '0E7517141FB53F21EE439B355B5A1D0A', 1, true);
